/*
 * Editor context-menu tools that act on every object tagged Tree in the scene, refilling _tree
 * from a tag search on each call. RandomizeRotate tilts each tree randomly on X and Z within
 * ±angle while keeping its Y heading, RandomizeScale multiplies the current scale by a random
 * factor, DropScale resets scale to 1, and TreeOfset lowers every tree by 5 units.
 */
using System.Collections.Generic;
using UnityEngine;

public class TreeRotator : MonoBehaviour {

    [SerializeField]
    List<GameObject> _tree = new List<GameObject>();
    public float angle;
    public float sckaleMul;

    [ContextMenu("Random")]
    public void RandomizeRotate()
    {
        _tree.Clear();
        _tree.AddRange(GameObject.FindGameObjectsWithTag("Tree"));
        foreach (var tr in _tree)
        {
            Transform _transform = tr.transform;
            float angle1 = Random.Range(-angle, angle);
            float angle2 = Random.Range(-angle, angle);
            _transform.rotation = Quaternion.Euler(angle1, _transform.eulerAngles.y, angle2);
        }
    }

    [ContextMenu("RandomScale")]
    public void RandomizeScale()
    {
        _tree.Clear();
        _tree.AddRange(GameObject.FindGameObjectsWithTag("Tree"));
        foreach (var tr in _tree)
        {
            // The factor lies between 1 and sckaleMul and multiplies the existing scale, so
            // repeated use compounds; e.g. a factor of 1.2 turns scale 2 into 2.4.
            float scale = Random.Range(1f, sckaleMul);
            Transform _transform = tr.transform;
             _transform.localScale = new Vector3(_transform.localScale.x * scale, _transform.localScale.y * scale, _transform.localScale.z * scale);
        }
    }

    [ContextMenu("DropScale")]
    public void DropScale()
    {
        _tree.Clear();
        _tree.AddRange(GameObject.FindGameObjectsWithTag("Tree"));
        foreach (var tr in _tree)
        {
            Transform _transform = tr.transform;
            _transform.localScale = new Vector3(1, 1, 1);
        }
    }

    [ContextMenu("TreeOfset")]
    public void TreeOfset()
    {
        _tree.Clear();
        _tree.AddRange(GameObject.FindGameObjectsWithTag("Tree"));
        float y;
        foreach (var tr in _tree)
        {
            Transform _transform = tr.transform;
            y = _transform.position.y;
            y -= 5;
            _transform.position = new Vector3(_transform.position.x, y, _transform.position.z);
        }
    }
}
