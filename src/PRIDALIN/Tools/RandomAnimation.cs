/*
 * Three serializable parameter groups drive a component whose Start launches endless coroutines: a
 * jump that moves world y along a curve above the starting height, and a rotation burst.
 * Optionally it also launches a ping-pong scale pulse around the starting scale. Jump and rotate
 * each wait a base delay plus a random spread before every cycle.
 */
using UnityEngine;
using System.Collections;

namespace PRIDALIN.Tools
{
    [System.Serializable]
    public class JumpParameters
    {
        public AnimationCurve curve = new AnimationCurve();
        public float MaxJumpHeight = 1.0f;
        public float DelayBetweenJump = 1.0f;
        /// <summary>
        /// Spread added either way to the base delay: 1 ± 0.1 gives 0.9 to 1.1 seconds.
        /// </summary>
        [Range(0.0f, 5.0f)]
        public float RandomDelay = 0.1f;
        public float JumpTime = 10.0f;
    }

    [System.Serializable]
    public class RotateParameters
    {
        public Vector3 RotateSpeed = Vector3.up;
        public float RotateTime = 3.0f;
        public float DelayBetweenNewAngle = 1.0f;
        [Range(0.0f, 5.0f)]
        public float RandomDelay = 0.1f;
        public bool randomDirection = true;
    }

    [System.Serializable]
    public class ScaleParameters
    {
        public AnimationCurve curve;
        public bool doScale = false;
        public Vector3 IdealScale;
        public float Speed = 1;
        public float Factor = 1;
    }

    public class RandomAnimation : MonoBehaviour {

        public JumpParameters jumpParameters;
        public RotateParameters rotateParameters;
        public ScaleParameters scaleParameters;

        /// <summary>
        /// Captured once in Start; jumps write absolute world y from it, overriding other vertical
        /// movement while a jump runs.
        /// </summary>
        private float idealY = 0;

        // Use this for initialization
        private void Start() {
            idealY = transform.position.y;
            StartCoroutine(JumpAnimation());
            StartCoroutine(RotateAnimation());

            if (scaleParameters.doScale == true)
            {
                scaleParameters.IdealScale = transform.localScale;
                StartCoroutine(ScaleAnimation());
            }
        }

        private IEnumerator ScaleAnimation()
        {
            // PingPong makes curve times past the last key run back and forth, so the pulse
            // repeats forever.
            scaleParameters.curve.postWrapMode = WrapMode.PingPong;

            float timeStarted = Time.time;
            while (true)
            {
                // A curve value of 0.2 with Factor 1 gives 1.2 times IdealScale.
                float value = (1.0f + scaleParameters.curve.Evaluate((Time.time - timeStarted) * scaleParameters.Speed)) * scaleParameters.Factor;
                transform.localScale = scaleParameters.IdealScale * value;

                yield return new WaitForEndOfFrame();
            }
        }

        private IEnumerator RotateAnimation()
        {
            while (true)
            {
                yield return new WaitForSeconds(rotateParameters.DelayBetweenNewAngle
                    + Random.Range(
                        -rotateParameters.RandomDelay,
                        rotateParameters.RandomDelay
                        )
                    );

                float timeStarted = Time.time;

                float direction = 1;
                if (rotateParameters.randomDirection == true)
                {
                    // Integers 0 to 99 have fifty even values, so both directions are equally
                    // likely.
                    direction = (Random.Range(0, 100) % 2 == 0) ? 1 : -1;
                }

                while (Time.time - timeStarted < rotateParameters.RotateTime)
                {
                    // RotateSpeed is applied in degrees per frame, not scaled by deltaTime, so the
                    // turn rate follows the frame rate.
                    transform.Rotate(direction * rotateParameters.RotateSpeed);
                    yield return new WaitForEndOfFrame();
                }
            }
        }

        private IEnumerator JumpAnimation()
        {
            while (true)
            {
                yield return new WaitForSeconds(jumpParameters.DelayBetweenJump
                    + Random.Range(
                        -jumpParameters.RandomDelay,
                        jumpParameters.RandomDelay
                        )
                    );

                float timeStarted = Time.time;

                while (Time.time - timeStarted < jumpParameters.JumpTime)
                {
                    // At 5 s into a JumpTime of 10 this is 0.5. The loop exits before it reaches
                    // 1, so y keeps the last sampled offset until the next jump.
                    float timeNorm = (Time.time - timeStarted) / jumpParameters.JumpTime;

                    Vector3 pos = transform.position;
                    pos.y = idealY + jumpParameters.curve.Evaluate(timeNorm) * jumpParameters.MaxJumpHeight;
                    transform.position = pos;

                    yield return new WaitForEndOfFrame();
                }
            }
        }
    }
}
