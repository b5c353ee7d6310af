/*
 * Moves a camera after a target with damped smoothing and a horizontal look-ahead, and zooms its
 * orthographic size with the target body's speed. Update handles position. A horizontal move past
 * the threshold snaps the look-ahead to that side; smaller moves let it decay to zero. FixedUpdate
 * handles zoom, easing toward a speed-based size, or toward one less than the default while the
 * GameController reports slow motion. Start needs the target, a Camera on this object and a
 * GameController. It also detaches the camera from its parent so it moves on its own.
 */
using UnityEngine;

namespace UnityStandardAssets._2D
{
    public class Camera2DFollow : MonoBehaviour
    {
        public Transform target;
        public Rigidbody2D _rigTarget;
        public float damping = 1;
        public float lookAheadFactor = 3;
        public float lookAheadReturnSpeed = 0.5f;
        public float lookAheadMoveThreshold = 0.1f;
        public float _defaultSize = 10;
        float m_OffsetZ;
        Vector3 m_LastTargetPosition;
        Vector3 m_CurrentVelocity;
        Vector3 m_LookAheadPos;
        Camera _cam;
        [HideInInspector]
        public float _dist;
        float _speedZoom;
        GameController _gController;
        float t;

        // Use this for initialization
        private void Start()
        {
            m_LastTargetPosition = target.position;
            // Only the depth offset is kept, so the camera stays at its starting distance along z.
            m_OffsetZ = (transform.position - target.position).z;
            transform.parent = null;
            _cam = GetComponent<Camera>();
            _gController = FindObjectOfType<GameController>();
        }

        private void FixedUpdate()
        {
            // Speed 30 gives 10 + 3 = 13; while playing the size is clamped to 10–15.
            _dist = _defaultSize + Mathf.Abs(_rigTarget.velocity.magnitude) * 0.1f;
            if (_gController.playing)
            {
                _dist = Mathf.Clamp(_dist, 10, 15);
            }
            // The lerp factor grows with the gap between speed and current size; Lerp clamps it to
            // at most 1.
            _speedZoom = Mathf.Abs(_rigTarget.velocity.magnitude - _cam.orthographicSize) * Time.deltaTime;
            t += Time.deltaTime / 5;
            if (!_gController.slowMo)
            {
                _cam.orthographicSize = Mathf.Lerp(_cam.orthographicSize, _dist, _speedZoom);
            }
            else
            {
                // A fixed 5% step per physics tick eases toward one unit tighter than the default
                // size.
                _cam.orthographicSize = Mathf.Lerp(_cam.orthographicSize, _defaultSize - 1, 0.05f);
            }
        }


        // Update is called once per frame
        private void Update()
        {
            // only update lookahead pos if accelerating or changed direction
            float xMoveDelta = (target.position - m_LastTargetPosition).x;

            bool updateLookAheadTarget = Mathf.Abs(xMoveDelta) > lookAheadMoveThreshold;

            if (updateLookAheadTarget)
            {
                // The look-ahead is set to lookAheadFactor units on the side of motion, e.g. 3
                // units right.
                m_LookAheadPos = lookAheadFactor * Vector3.right * Mathf.Sign(xMoveDelta);
            }
            else
            {
                m_LookAheadPos = Vector3.MoveTowards(m_LookAheadPos, Vector3.zero, Time.deltaTime * lookAheadReturnSpeed);
            }

            // m_OffsetZ restores the camera's original depth after the target's position is added.
            Vector3 aheadTargetPos = target.position + m_LookAheadPos + Vector3.forward * m_OffsetZ;
            Vector3 newPos = Vector3.SmoothDamp(transform.position, aheadTargetPos, ref m_CurrentVelocity, damping);

            transform.position = newPos;

            // Stored for the next frame's movement delta.
            m_LastTargetPosition = target.position;
        }
    }
}
