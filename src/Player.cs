/*
 * Moves a rigidbody player with four configurable keys, using forces scaled by frame time. Each
 * frame it also records a unit vector from the current position back to the previous one, which
 * the camera and finish scripts read. Left and right push at 90 degrees to that vector. Up pushes
 * against it, or along the camera when the player is not moving. Reset puts the player and its
 * camera back at their start positions.
 */
using UnityEngine;

public class Player : MonoBehaviour
{
    public Vector3 mMovement;
    public Vector3 mLastPosition;
    public bool mIsNotMoving;

    public Camera mCamera;

    public KeyCode mLeft;
    public KeyCode mUp;
    public KeyCode mRight;
    public KeyCode mDown;

    private Vector3 mStartPosition;
    private Vector3 mCameraStartPosition;

    private float mMovePowerDefault = 430;

    // Use this for initialization
    void Start()
    {
        mIsNotMoving = false;
        mLastPosition = transform.position;
        mStartPosition = transform.position;
        mCameraStartPosition = mCamera.transform.position;
    }

    // Update is called once per frame
    void Update()
    {
        // Scales the force per frame, e.g. 430 × 0.016 ≈ 6.9 at 60 fps.
        var move_power = mMovePowerDefault * Time.deltaTime;
        if (Input.GetKey(mLeft))
        {
            var direction = Quaternion.Euler(0, 90, 0) * mMovement;
            gameObject.rigidbody.AddForce(direction * move_power);
        }
        if (Input.GetKey(mRight))
        {
            var direction = Quaternion.Euler(0, -90, 0) * mMovement;
            gameObject.rigidbody.AddForce(direction * move_power);
        }
        if (Input.GetKey(mUp))
        {
            if (mIsNotMoving)
            {
                gameObject.rigidbody.AddForce(mCamera.transform.forward * move_power);
            }
            else
            {
                // mMovement points backward, so its negation pushes forward, here with double
                // force.
                gameObject.rigidbody.AddForce(-mMovement * move_power * 2);
            }
        }
        // When spin exceeds 1 rad/s, Down pushes along mMovement, which is backward. At lower
        // spin, a push along the camera's forward direction is applied every frame without any
        // key.
        if (gameObject.rigidbody.angularVelocity.magnitude > 1)
        {
            if (Input.GetKey(mDown))
            {
                gameObject.rigidbody.AddForce(mMovement * move_power);
            }
        }
        else
        {
            gameObject.rigidbody.AddForce(mCamera.transform.forward * move_power);
        }
        //update last position
        if (mLastPosition != transform.position)
        {
            // Recomputed only when the position changes, so the last direction is kept while the
            // player is still.
            mMovement = (mLastPosition - transform.position).normalized;
            mLastPosition = transform.position;
        }
        // Only the horizontal parts count: true before any horizontal move, or when the last
        // change of position was purely vertical.
        mIsNotMoving = (mMovement.x == 0 && mMovement.z == 0);
    }

    public void OnCollisionEnter(Collision col)
    {
        // Plays the attached AudioSource on each collision.
        audio.Play();
    }

    public void Reset()
    {
        transform.position = mStartPosition;
        transform.rigidbody.velocity = Vector3.zero;

        mCamera.transform.position = mCameraStartPosition;

        // With mLastPosition at zero, the next Update sees a changed position and recomputes
        // mMovement relative to the origin.
        mLastPosition = Vector3.zero;

        mCamera.enabled = true;
    }
}
