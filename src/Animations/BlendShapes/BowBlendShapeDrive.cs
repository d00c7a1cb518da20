/*
 * Each LateUpdate copies the player animator's ItemBlend parameter onto blend shape 0 of the bow
 * mesh, scaled to 0–100 and capped by _blendMaxPercent; for example 0.5 with a cap of 0.8 gives
 * weight 40.
 */
using PG.Patterns;
using UnityEngine;

namespace Animations.BlendShapes
{
    public class BowBlendShapeDrive : MonoBehaviour
    {
        [SerializeField]
        private SkinnedMeshRenderer _skinnedMesh;
        [SerializeField] [Range(0, 1)]
        private float _blendMaxPercent = 1f;
        private float _blendWeight;
        
        void LateUpdate()
        {
            _blendWeight = Singleton<PlayerAnimator>.Instance.charMain.anim.GetFloat("ItemBlend") * 100 * _blendMaxPercent;
            _skinnedMesh.SetBlendShapeWeight(0,_blendWeight);
        }
    }
}
