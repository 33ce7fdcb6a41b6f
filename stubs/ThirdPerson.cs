// A plain stand-in for the Standard Assets third-person character, not the real one: no animation or
// physics, only a heading and a walk forward along it.
using System;
using UnityEngine;

namespace UnityStandardAssets.Characters.ThirdPerson
{
    public class ThirdPersonUserControl : MonoBehaviour
    {
        public float incomingMove;
        public float incomingTurn;

        // Hands the move and turn that MainControl sets on to the character beside it
        void FixedUpdate()
        {
            GetComponent<ThirdPersonCharacter>().Move(incomingMove, incomingTurn);
        }
    }

    public class ThirdPersonCharacter : MonoBehaviour
    {
        public float m_MoveSpeedMultiplier = 1f;
        public float heading; //Degrees about the y-axis, 0 along +z

        public void Move(float move, float turn)
        {
            heading += turn;
            float distance = move * m_MoveSpeedMultiplier * Time.deltaTime;
            double angle = heading * Math.PI / 180;
            Vector3 position = transform.position;
            position.x += (float)Math.Sin(angle) * distance;
            position.z += (float)Math.Cos(angle) * distance;
            transform.position = position;
        }
    }
}
