/*
 * Moves the player through a Rigidbody and bobs the view. Each frame it adds acceleration along
 * the facing from input, damps the velocity, caps it at m_maxSpeed and writes it back. While input
 * passes a deadzone, child 0 bobs on a sine wave around its starting height. StopMove zeroes the
 * velocity.
 */
using UnityEngine;

public class PlayerMove : MonoBehaviour
{
    private bool m_moving;
    private float m_moveTime;
    private float yStandard;
    private float yOff;

    [SerializeField] public float m_moveSpeed = 1;
    [SerializeField] public float m_rotSpeed = 1;
    [SerializeField] public float m_maxSpeed = 2;

    [SerializeField] private float m_bobAmount = 0.2f;
    [SerializeField] private float m_bobSpeed = 4f;

    private Rigidbody m_rgbd;

    public LayerMask m_obstacleMask;

    void Start()
    {
        m_rgbd = GetComponent<Rigidbody>();

        // Child 0's starting height is the centre the bob oscillates around.
        yStandard = transform.GetChild(0).localPosition.y;
    }

    void Update()
    {
        var x = Input.GetAxis("Horizontal");
        var y = Input.GetAxis("Vertical");
        var strafe = Input.GetAxis("Strafe");


        Vector3 currentVelocity = m_rgbd.velocity;

        Vector3 input = (y * transform.forward) + (x * transform.right);
        // The input is normalized so diagonal movement is no faster. At the default speed of 1 and
        // 60 fps, this adds about 0.0167 per frame.
        currentVelocity += input.normalized * m_moveSpeed * Time.deltaTime;
        // The 0.97 damping applies to the whole vector, including vertical. With a per-frame
        // addition a, speed settles near 0.97a/0.03, about 32a, which is roughly 0.54 at the
        // defaults and below the cap of 2.
        currentVelocity *= 0.97f;

        if (currentVelocity.magnitude > m_maxSpeed)
        {
            currentVelocity = currentVelocity.normalized * m_maxSpeed;
        }
        m_rgbd.velocity = currentVelocity;

        

        // The bob time only grows while moving, so the phase picks up where it left off, and the
        // child keeps its last offset when the player stops. With an amplitude of 0.2 and a rate
        // of 4, one bob lasts about 1.57 seconds.
        if (Mathf.Abs(x)  > 0.2f || Mathf.Abs(y) > 0.2f)
        {
            m_moveTime += Time.deltaTime;
            Vector3 trans = transform.GetChild(0).localPosition;
            yOff = Mathf.Sin(m_moveTime * m_bobSpeed) * m_bobAmount;
            transform.GetChild(0).localPosition = new Vector3(trans.x, yStandard + yOff, trans.z);
        }
    }

    public void StopMove()
    {
        m_rgbd.velocity = Vector3.zero;
    }
}
