/*
 * Shows touch effects from one of several child particle systems, each picked by its enum index.
 * ChangeParticle switches the active child and caches its ParticleSystem and per-type emit count.
 * PlayTouchParticle then moves that system to the touch point and emits. OffParticle hides every
 * child and marks no type as selected.
 */
using System.Linq;
using UnityEngine;




namespace Zensator.Galmeno
{
    public class JTouchParticle : MonoBehaviour
    {
        /// <summary>
        /// Each value's integer is used as a child index, so the children must be ordered to match.
        /// Max marks no selection and has no child.
        /// </summary>
        public enum eTouchParticle
        {
            Base,
            Star0,//고무동력기
            Star1,
            Star2,
            Star3,
            Star4,
            Star5,
            Star6,//비행기
            Smoke,//연기
            SmokeStar,//연기별
            Heart,//하트
            YellowStar,
            Sakura,
            Max,
        }
        eTouchParticle particleType = eTouchParticle.Max;
        ParticleSystem ActiveParticle;
        int EmitCount;
        public void OffParticle()
        {
            for (int i = 0; i < transform.childCount; ++i)
            {
                transform.GetChild(i).gameObject.SetActive(false);
            }
            particleType = eTouchParticle.Max;
        }

        public void ChangeParticle(eTouchParticle type)
        {
            // Only the previously selected child is hidden. With Max there is nothing to hide, and
            // choosing the same type again keeps it active.
            if (particleType != type && particleType != eTouchParticle.Max)
            {
                transform.GetChild((int)particleType).gameObject.SetActive(false);
            }
            particleType = type;
            var obj = transform.GetChild((int)type);
            obj.gameObject.SetActive(true);
            if (ActiveParticle != null)
            {
                ActiveParticle = null;
            }
            ActiveParticle = obj.GetComponent<ParticleSystem>();
            EmitCount = GetEmitCount(type);
        }
        /// <summary>
        /// Types without a case, such as Max, yield 0 particles.
        /// </summary>
        int GetEmitCount(eTouchParticle type)
        {
            int cnt = 0;
            switch (type)
            {
                case eTouchParticle.Base: cnt = 1; break;
                case eTouchParticle.Star0: cnt = 1; break; //고무동력기
                case eTouchParticle.Star1: cnt = 1; break;
                case eTouchParticle.Star2: cnt = 1; break;
                case eTouchParticle.Star3: cnt = 1; break;
                case eTouchParticle.Star4: cnt = 1; break;
                case eTouchParticle.Star5: cnt = 1; break;
                case eTouchParticle.Star6: cnt = 15; break;
                case eTouchParticle.Smoke: cnt = 1; break;
                case eTouchParticle.SmokeStar: cnt = 1; break;
                case eTouchParticle.Heart: cnt = 1; break;
                case eTouchParticle.YellowStar: cnt = 20; break;
                case eTouchParticle.Sakura: cnt = 50; break;
            }
            return cnt;
        }
        public void PlayTouchParticle(Vector3 pos)
        {
            // Nothing is emitted until ChangeParticle has cached a system.
            if (ActiveParticle == null)
            {
                return;
            }
            ActiveParticle.transform.position = pos;
            // For example, after ChangeParticle(Sakura) each touch emits 50 particles at pos.
            ActiveParticle.Emit(EmitCount);
        }
    }
}
