/*
 * Keeps the camera at the offset it had from the target at Awake, easing toward that point each
 * frame with SmoothDamp after all Update movement has run.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    [SerializeField] private Transform target;
    [SerializeField] private float smoothTime;
    private Vector3 _offset;
    private Vector3 _currentVelocity = Vector3.zero;
    private void Awake()
    {
        _offset = transform.position - target.position;
    }

    // Update is called once per frame
    private void LateUpdate()
    {
        var targetPosition = target.position + _offset;
        transform.position = Vector3.SmoothDamp(transform.position, targetPosition, ref _currentVelocity, smoothTime);
    }

}
