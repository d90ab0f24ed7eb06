/*
 * Fills in the end-of-game screen. CreateEndingText unlocks the cursor, writes the wallet's sales
 * total, and picks a rank label and image from that total. LoadMenu loads scene 0, and Update
 * keeps the cursor unlocked every frame while this object is active.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
using UnityEngine.SceneManagement;

public class EndSystem : MonoBehaviour
{
    public Wallet m_WalletRef;
    public PlayerControl m_PlayerInfo;
    public TMP_Text m_EndingText;
    public TMP_Text m_RankText;
    public Image m_EndingImage;
    public Sprite[] EndingImages;

    // Start is called before the first frame update
    void Start()
    {
        
    }

    public void LoadMenu()
    {
        SceneManager.LoadScene(0);
    }

    public void CreateEndingText()
    {
        Cursor.lockState = CursorLockMode.None;
        m_EndingText.text = "Congratulations on completing the game. You made $" + m_WalletRef.m_CurrentSales + " across the 5 days before the bubble popped. Your Rank is: ";
        m_RankText.text = "Penny Pincher";

        m_EndingImage.sprite = EndingImages[0];

        // Totals up to 100000 keep Penny Pincher with image 0. Above 100000 gives Sales Rep with
        // image 1, and above 500000 gives Partner with image 2. EndingImages needs at least four
        // entries.
        if (m_WalletRef.m_CurrentSales > 500000)
        {
            m_RankText.text = "Partner";
            m_EndingImage.sprite = EndingImages[2];
        }

        else if (m_WalletRef.m_CurrentSales > 100000)
        {
            m_RankText.text = "Sales Rep";
            m_EndingImage.sprite = EndingImages[1];
        }

        // This is a separate check, so it overrides the one above: 1200000 first picks Partner,
        // then becomes CEO with image 3.
        if (m_WalletRef.m_CurrentSales > 1000000)
        {
            m_RankText.text = "CEO";
            m_EndingImage.sprite = EndingImages[3];
        }
    }

    // Update is called once per frame
    void Update()
    {
        Cursor.lockState = CursorLockMode.None;
    }
}
