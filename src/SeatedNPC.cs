/*
 * Makes two arm objects fidget: each frame a countdown runs, and when it expires both arms snap to
 * new random angles about the z axis and a new short delay is drawn.
 */
using UnityEngine;

public class SeatedNPC : MonoBehaviour
{
    public GameObject m_LeftArm;
    public GameObject m_RightArm;

    public float m_AnimateLength = 2f;

    public float m_AnimateCountDown = 2f;

    private float newLRotation;
    private float newRRotation;
    private Quaternion newLQRotation = Quaternion.identity;
    private Quaternion newRQRotation = Quaternion.identity;
    private Vector3 newLVec;
    private Vector3 newRVec;
    // Start is called before the first frame update
    void Start()
    {
       
    }

    private void Animate()
    {
        m_AnimateCountDown -= Time.deltaTime;
        if (m_AnimateCountDown < 0)
        {
            // A roll of 10 to 40 is scaled by 10, so each arm lands between 100 and 400 degrees; x
            // and y stay zero.
            newLRotation = Random.Range(10f, 40f);
            newRRotation = Random.Range(10f, 40f);
            //quaternions where input is z
            newLVec.z = newLRotation * 10f;
            newRVec.z = newRRotation * 10f;
            newLQRotation.eulerAngles = newLVec;
            newRQRotation.eulerAngles = newRVec;
            m_LeftArm.transform.rotation = newLQRotation;
            m_RightArm.transform.rotation = newRQRotation;

            // Later gaps are 0.25 to 0.75 seconds; only the first gap uses the inspector value.
            m_AnimateCountDown = Random.Range(0.25f, 0.75f);
        }

    }

    // Update is called once per frame
    void Update()
    {
        Animate();
    }
}
