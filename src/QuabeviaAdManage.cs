/*
 * Keeps at most one ad object per component alive, as a clone of the AdObject prefab, and lets
 * other code hide or re-show it through a static instance set in Awake. Start makes the ad unless
 * ProjManage.removeAds is nonzero. Once mRemoveAd is set, each Update destroys the ad and AdMake
 * refuses to create one.
 */
using UnityEngine;

public class QuabeviaAdManage : MonoBehaviour {


  public GameObject AdObject;
  GameObject ad_inst;
  
  bool mRemoveAd;
  
  public static QuabeviaAdManage instance = null;
  
	public static void AllAdHide()
	{
		if ( instance != null ) instance.AdDestroy();
	}
	
	public static void AllAdShow()
	{
		if ( instance != null ) instance.AdMake();
	}
  
	public static void RemoveAd ()
	{
		instance.mRemoveAd = true;
	}
	
	public static void RecerverAd ()
	{
		instance.mRemoveAd = false;
	}
	
  void Awake()
  {
      instance = gameObject.GetComponent<QuabeviaAdManage>();
      mRemoveAd = false;
  }
  
	
	// Use this for initialization
	void Start () {
    if ( ProjManage.removeAds != 0 ) mRemoveAd = true;
    AdMake();
	}
	
	// Update is called once per frame
	void Update () {
	  if ( mRemoveAd == true )
	  {
	    AllAdHide();
	    return;
	  }
	  if( MelletiaBannerView.IsBannerClick() && Input.GetMouseButton(0) )
	  {
	    // Mouse y counts from the screen bottom, so the check below covers the top 100-pixel
	    // strip: at Screen.height 960, y 900 jumps and y 800 does not.
	    Vector3 mousePos = Input.mousePosition;
      // 運営Webの見方はまだ未設定で見つけてもらえないようなので対策
      if( mousePos.x > 0.0f && mousePos.x <= (float)Screen.width &&  mousePos.y >= (float)(Screen.height - 100) && mousePos.y <= (float)Screen.height ) 
      {
        // バナータップのジャンプ
        MelletiaBannerView.BannerJump(true);
      }
    }
	}
  
  void AdMake ()
  {
	  // A banner already shown is kept; AdDestroy removes it before the next one is made.
	  if ( AdObject != null && mRemoveAd == false && ad_inst == null ) {
		ad_inst = Instantiate(AdObject) as GameObject;
      ad_inst.SetActive(true);
    }
  }
  
  void AdDestroy ()
  {
	  if(ad_inst != null) {
		Destroy(ad_inst);
		ad_inst = null;
	  }
  }
}
