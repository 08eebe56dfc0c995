/*
 * Repeats a damage effect every totalSpan seconds and staggers the effect objects by effectSpan
 * each. The first Play picks positions by effectCount and spawns one prefab instance per position
 * after its delay. Later calls, once instances exist, reactivate each one at a new random local
 * position instead of creating more.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace Menu
{
    public class DamagedEffect : MonoBehaviour
    {
        [SerializeField]
        private GameObject damagedEffectPrefab;

        private List<Vector3> effectPositionList = new List<Vector3>();

        private List<GameObject> effectList = new List<GameObject>();

        [SerializeField]
        private Vector3 center;

        [SerializeField]
        private Vector3 right;

        [SerializeField]
        private Vector3 left;

        [SerializeField]
        private int sortOrder;

        public int effectCount;

        public float effectSpan;

        public float totalSpan;

        private float timer;

        void Update()
        {
            timer += Time.deltaTime;

            if (timer >= totalSpan)
            {
                Play();
                // The timer restarts from zero rather than subtracting totalSpan, so any time past
                // the threshold in that frame is dropped.
                timer = 0;
            }
        }

        public void Play()
        {
            if (effectList.Count == 0)
            {
                // Any effectCount other than 2 or 3 adds no positions, so nothing is spawned.
                switch (effectCount)
                {
                    case 2:
                        effectPositionList.Add(center);
                        effectPositionList.Add(right);
                        break;
                    case 3:
                        effectPositionList.Add(center);
                        effectPositionList.Add(right);
                        effectPositionList.Add(left);
                        break;
                }

                foreach (var v in effectPositionList.Select((v, i) => new { v, i }))
                {
                    // The delay grows with the index: with effectSpan 0.2, the center effect
                    // starts at 0s, the right one at 0.2s and the left one at 0.4s.
                    StartCoroutine(MakeEffect(v.v, effectSpan * v.i));
                }
            }
            else
            {
                foreach (var v in effectList.Select((v, i) => new { v, i }))
                {
                    StartCoroutine(ActiveEffect(v.v, effectSpan * v.i));
                }
            }
        }

        IEnumerator MakeEffect(Vector3 position, float wait)
        {
            yield return new WaitForSeconds(wait);

            GameObject newObj = (GameObject)Instantiate(damagedEffectPrefab);
            newObj.transform.parent = transform;
            // Each instance lands at a random local x between 80 and 260 and a random y between
            // -20 and 20.
            newObj.transform.localPosition = new Vector3(UnityEngine.Random.Range(80f, 260f), UnityEngine.Random.Range(-20f, 20f), 0);
            newObj.transform.localScale = Vector3.one;
            var sprite = newObj.transform.GetComponent<UI2DSprite>();
            // Instances with a UI2DSprite are drawn at depth 60 on this object's layer; others go
            // to the Default layer and are activated explicitly.
            if (sprite != null)
            {
                newObj.transform.GetComponent<UI2DSprite>().depth = 60;
                newObj.layer = gameObject.layer;
            }
            else
            {
                newObj.layer = LayerMask.NameToLayer ("Default");
                newObj.SetActive(true);
            }

            effectList.Add(newObj);
        }

        IEnumerator ActiveEffect(GameObject effectObject, float wait)
        {
            yield return new WaitForSeconds(wait);
            // Turning the object off before moving it and then back on makes its OnEnable handlers
            // run again at the new position.
            effectObject.SetActive(false);
            effectObject.transform.localPosition = new Vector3(UnityEngine.Random.Range(80f, 260f), UnityEngine.Random.Range(-20f, 20f), 0);
            effectObject.SetActive(true);
        }
    }
}
