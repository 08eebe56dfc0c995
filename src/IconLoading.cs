/*
 * Spins this object about its z axis in discrete steps, one per interval seconds of accumulated
 * frame time, and shrinks the step angle by standardAngle after each step.
 */
using UnityEngine;

public class IconLoading : MonoBehaviour
{
    private float tmp = 0;
    private Transform _transform;
    private Vector3 _rotate;
    [SerializeField]
    private float threshold;
    private float angle = 360f;
    private float standardAngle = 60f;
    [SerializeField]
    private float interval = 0.05f;

    void Awake()
    {
        _rotate = Vector3.zero;
        _transform = transform;
    }
    
    void Update()
    {
        tmp += Time.deltaTime;
        if (tmp >= interval)
        {
            tmp = 0;
            _rotate.z = angle;
            _transform.Rotate(_rotate);

            // With threshold 100 the steps are 360, 300, 240, 180, 120, 60, then 0.
            if (angle < threshold)
            {
                angle = 0;
            }
            else
            {
                angle = angle - standardAngle;
            }
        }
    }
}
