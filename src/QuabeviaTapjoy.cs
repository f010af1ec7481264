/*
 * Reads the Tapjoy point balance and spends all of it as soon as it is read. Start connects and
 * asks for points; getTapPointsSucceeded stores the balance, flags success and spends that amount,
 * and Update retries a failed spend after a frame wait. Awards and offer-wall closes request the
 * balance again, so the same read-and-spend path runs. A wall close also raises m_ViewClose, which
 * callers poll and then clear.
 */
using UnityEngine;

public class QuabeviaTapjoy : MonoBehaviour
{
	public static QuabeviaTapjoy instance = null;

	bool				m_PointsSuccess;
	int					m_GetCoin;
	int					m_SpendCoin;		// 消費を頼んだポイント
	int					m_SpendRetry;		// 消費失敗の残り再試行回数
	int					m_SpendWait;		// 再試行までのフレーム数
	bool				m_ViewClose;
	bool        m_OfferWall;

	/// <summary>
	/// True from a successful balance read until the spend succeeds or Reset runs.
	/// </summary>
	public static bool GetPointsSuccess()
	{
		return getInstance().m_PointsSuccess;
	}

	public static int GetCoin()
	{
		return getInstance().m_GetCoin;
	}

	public static void Reset()
	{
		getInstance().m_GetCoin = 0;
		getInstance().m_PointsSuccess = false;
	}

  public static void ShowOffer()
  {
    instance.m_OfferWall = true;
    TapjoyPlugin.ShowOffers();
  }

	public static void GetRequest()
	{
		TapjoyPlugin.GetTapPoints();
	}

	public static QuabeviaTapjoy getInstance()
	{
		return instance;
	}

	public static bool IsViewClosed()
	{
		return instance.m_ViewClose;
	}

	public static void ViewCloseEnd()
	{
		instance.m_ViewClose = false;
	}

	void Awake()
	{
		// The first copy becomes the instance and persists across scenes; any later copy destroys
		// its own GameObject.
		if(instance == null)
		{
			instance = gameObject.GetComponent<QuabeviaTapjoy>();
			DontDestroyOnLoad( gameObject );
		}else{
			Destroy( gameObject );
		}
	}

	// Use this for initialization
	void Start ()
	{
		m_ViewClose = false;
		m_PointsSuccess = false;
		if( Application.platform == RuntimePlatform.Android)
		{
			// 本番用
			TapjoyPlugin.RequestTapjoyConnect("YOUR_ANDROID_APP_ID","YOUR_ANDROID_SECRET_KEY");
    }else if( Application.platform == RuntimePlatform.IPhonePlayer ){
      // 本番用
      TapjoyPlugin.RequestTapjoyConnect("YOUR_IOS_APP_ID","YOUR_IOS_SECRET_KEY");
    }
	    TapjoyPlugin.GetTapPoints();
	}

	void OnEnable()
	{
		TapjoyPlugin.spendTapPointsSucceeded += spendTapPointsSucceded;
		TapjoyPlugin.getTapPointsSucceeded += getTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed += spendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded += awardPointsSucceded;
		TapjoyPlugin.viewClosed += QuabeviaViewClosed;
	}
	
	void OnDisable()
	{
		TapjoyPlugin.spendTapPointsSucceeded -= spendTapPointsSucceded;
		TapjoyPlugin.getTapPointsSucceeded -= getTapPointsSucceeded;
		TapjoyPlugin.spendTapPointsFailed -= spendTapPointsFailed;
		TapjoyPlugin.awardTapPointsSucceeded -= awardPointsSucceded;
		TapjoyPlugin.viewClosed -= QuabeviaViewClosed;
	}

	// Update is called once per frame
	void Update () {
		// A failed spend is asked again once its wait runs out; frames count on while the shop
		// stops time.
		if( m_SpendWait > 0 && --m_SpendWait == 0 )
		{
			// The decrement runs only while the wait is positive, so 150 set on failure fires this
			// call on the 150th Update and then stays at 0.
			TapjoyPlugin.SpendTapPoints( m_SpendCoin );
		}
	}

	void LateUpdate()
	{
	
	}
	void getTapPointsSucceeded( int currency)
	{
		m_GetCoin = currency;
		m_PointsSuccess = true;
		// Keeps the amount so a retry spends the same value; each fresh read restores three
		// retries.
		m_SpendCoin = currency;
		m_SpendRetry = 3;
		TapjoyPlugin.SpendTapPoints( currency );
		Debug.Log( "get tap point success : " + currency );
	}

	void spendTapPointsSucceded( int currency ) 
	{
		Debug.Log( "spend currency : " + currency );
		m_PointsSuccess = false;
	}
	void spendTapPointsFailed()
	{
		// Retries the amount asked, 5 seconds later, at most 3 times.
		if( m_SpendRetry > 0 )
		{
			m_SpendRetry--;
			m_SpendWait = 150;
		}
	}

	void awardPointsSucceded()
	{
		TapjoyPlugin.GetTapPoints();
	}

	void QuabeviaViewClosed( TapjoyViewType viewType )
	{
	  Debug.Log( "view closed " + viewType );
		// The offer wall close is matched as FULL_SCREEN_AD on iOS and as OFFERWALL elsewhere.
		TapjoyViewType offerWallType = TapjoyViewType.OFFERWALL;
    if( Application.platform == RuntimePlatform.IPhonePlayer ){
      offerWallType = TapjoyViewType.FULL_SCREEN_AD;
    }
    if( Application.platform == RuntimePlatform.Android){
      offerWallType = TapjoyViewType.OFFERWALL;
    }
		// オファーウォールだけ終了処理
		if( viewType == offerWallType && m_OfferWall )
		{
			// Requiring m_OfferWall ignores closes of walls not opened by ShowOffer; the refetch
			// then spends whatever balance it reads.
			Debug.Log("offer wall close");
			GetRequest();
			m_ViewClose = true;
      m_OfferWall = false;
		}
	}
}
