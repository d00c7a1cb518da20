/*
 * Sends one fixed analytics event through GoogleAnalyticsService at the lifecycle point chosen by
 * type, or on demand through BtnSend; SendEvent is virtual so a subclass can change what is sent.
 */
using UnityEngine;

public class SendAnalyticsEvent : MonoBehaviour {
    private enum EventType
    {
        start,update,onEnable,onDisable,manual
    }
    public string category;
    public string action;
    public string label;
    [SerializeField]
    private EventType type;
    public bool OneTimeEvent = false;

    public void Start()
    {
        if (type == EventType.start) SendEvent();
    }

    public void OnEnable()
    {
        if (type == EventType.onEnable) SendEvent();
    }

    public void OnDisable()
    {
        if(type == EventType.onDisable) SendEvent();
    }

    public void BtnSend()
    {
        SendEvent();
    }

    protected virtual void SendEvent()
    {
        GoogleAnalyticsService.SendEvent(category, action, label);
    }
}
