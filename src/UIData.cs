/*
 * Wires the gameplay and pause buttons in Start. Hit flips the player's come-in bool, fires the
 * come-in trigger and then disables its own button. Pause shows the panel and sets Time.timeScale
 * to 0, and Play hides the panel and restores it to 1. Another button opens an external channel
 * link.
 */
using UnityEngine;
using UnityEngine.UI;
using TMPro;
public class UIData : MonoBehaviour
{
	[Header("GamePlay")]
	public Button HitBtn; 
	public Button PauseBtn; 
	[Header("PauseMenu")]
	public GameObject PausePannel;  
	public Button PlayBtn; 
	public Button TelegramBtn; 
    [Header("GameInfo")]
    public TextMeshProUGUI ScoreTxt; 
	public TextMeshProUGUI DieTxt;
	public PlayerAnimatorData playerAnimData;
    private bool hitFirst = true;
    public bool OnHitHover;
    public void Start()
    {
    	hitFirst=true;
    	HitBtn.onClick.AddListener(()=>Hit(playerAnimData));
    	PlayBtn.onClick.AddListener(()=>Play(PausePannel));
    	PauseBtn.onClick.AddListener(()=>Pause(PausePannel));
        TelegramBtn.onClick.AddListener(Telegram);
    }
    #region Private Functions
    private void Hit(PlayerAnimatorData animData)
    {
    	// hitFirst starts true, so the first click sends false and later clicks alternate.
    	hitFirst=!hitFirst;
    	Debug.Log($"HideBtn {hitFirst}");
    	animData.anim.SetBool(animData.ComeInParam,hitFirst);
    	animData.anim.SetTrigger(animData.ComeInTrigger);
    	// Nothing in this class turns the button back on.
    	HitBtn.interactable = false;
    }
    private void Play(GameObject pannel)
    {
    	pannel.SetActive(false);
    	Time.timeScale = 1;
    }
    private void Pause(GameObject pannel)
    {
    	pannel.SetActive(true);
    	Time.timeScale = 0;
    }
    private void Telegram()
    {
    	Application.OpenURL(url:"https://t.me/examplechannel");
    }
    public void SetOnHitOver(bool value)
    {
        OnHitHover = value;
    }
    #endregion
}
