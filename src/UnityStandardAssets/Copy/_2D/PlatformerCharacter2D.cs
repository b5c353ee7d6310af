/*
 * Moves a 2D rigidbody sideways from a signed input and jumps it on request. Horizontal speed is
 * set outright each call while vertical speed is left to physics, and the sprite is mirrored when
 * the direction changes.
 */
using UnityEngine;

namespace UnityStandardAssets.Copy._2D
{
    /// <summary>
    /// Awake reads this body with GetComponent, so Unity adds it whenever it is missing.
    /// </summary>
    [RequireComponent(typeof (Rigidbody2D))]
    public class PlatformerCharacter2D : MonoBehaviour
    {
        [SerializeField] private float m_MaxSpeed = 10f;      // sideways speed at full stick
        [SerializeField] private float m_JumpForce = 400f;    // upward push given once per jump

        private Rigidbody2D m_Rigidbody2D;
        private bool m_FacingRight = true;

        private void Awake()
        {
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
        }

        public void Move(float move, bool jump)
        {
            // A jump lifts off only while standing, that is with no vertical speed.
            bool grounded = m_Rigidbody2D.velocity.y == 0f;
            // The velocity is replaced, not accelerated: move 0.5 gives 5 units per second at
            // once, and the current vertical speed is kept.
            m_Rigidbody2D.velocity = new Vector2(move * m_MaxSpeed, m_Rigidbody2D.velocity.y);

            // A move of 0 keeps the current facing; only a sign opposite to the facing flips it.
            if ((move > 0 && !m_FacingRight) || (move < 0 && m_FacingRight))
            {
                Flip();
            }
            if (jump && grounded)
            {
                // The force is applied once per call, so holding jump while standing pushes again
                // on every call in which vertical speed is still zero.
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
            }
        }

        private void Flip()
        {
            m_FacingRight = !m_FacingRight;
            Vector3 theScale = transform.localScale;
            // Negating the x scale mirrors the object and all of its children.
            theScale.x *= -1;
            transform.localScale = theScale;
        }
    }
}
