using UnityEngine;

namespace UnityStandardAssets._2D
{
    /// <summary>
    /// Moves a 2D character on its Rigidbody2D as Platformer2DUserControl tells it: runs, faces the
    /// way it runs, and jumps.
    /// </summary>
    public class PlatformerCharacter2D : MonoBehaviour
    {
        public float m_MaxSpeed = 10f;
        // Share of the top speed kept while crouching.
        public float m_CrouchSpeed = .36f;
        public float m_JumpForce = 400f;

        private Rigidbody2D m_Rigidbody2D;
        private bool m_FacingRight = true;


        private void Awake()
        {
            m_Rigidbody2D = GetComponent<Rigidbody2D>();
        }


        public void Move(float move, bool crouch, bool jump)
        {
            if (crouch)
            {
                move *= m_CrouchSpeed;
            }
            m_Rigidbody2D.velocity = new Vector2(move*m_MaxSpeed, m_Rigidbody2D.velocity.y);

            // Turning round mirrors the character along x.
            if ((move > 0 && !m_FacingRight) || (move < 0 && m_FacingRight))
            {
                m_FacingRight = !m_FacingRight;
                Vector3 theScale = transform.localScale;
                theScale.x *= -1;
                transform.localScale = theScale;
            }

            if (jump)
            {
                m_Rigidbody2D.AddForce(new Vector2(0f, m_JumpForce));
            }
        }
    }
}
