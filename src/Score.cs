/*
 * Keeps the medal count, the bought-medal count and the spend and gain tallies in static fields,
 * adds one medal whenever a countdown of whole seconds reaches zero, and shows digit pop-ups for a
 * single gain of two or more. Awake must run first: it sets MyObj, which ScoreCount reads for the
 * pop-up prefabs, and it starts the countdown.
 */
using UnityEngine;

public class Score : MonoBehaviour
{
	public Transform welcome;
	public static int use_mdl_cnt = 0;//メダルを使った回数
	public static int plus_medal_cnt = 0;//メダルをゲットした回数
	public static int score = 0;///持ち玉(持ち玉（打ち出したもの）)
	public static int score_buy = 0;//購入したもの
	public static int time = 0;
	public static float time_cnt = 0;
	public PopUp_FastImpact[] pop_up;
	
	
	public static Score MyObj;

	public virtual void  Awake()
	{
		Score.MyObj = (Score)gameObject.GetComponent(typeof(Score));
		time = PrizeManage.GetMedalRecoveryTime();
		time_cnt = Time.time;
	}
	
	public virtual void  Start()
	{
		
	}
	
	public virtual void  OnGUI()
	{
		
	}
	
	public virtual void  Update()
	{
		// The countdown steps once per elapsed second, not once per frame; time_cnt marks when the
		// current second began.
		if(Time.time - time_cnt < 1.0f){return;}
		time--;
		time_cnt = Time.time;
		if(time <= 0){
			score++;
			// At StateSystem.coin_max the increment is undone and no sound plays, but the
			// countdown still restarts.
			if(score > StateSystem.coin_max){
				score--;
			}
			else{
				MedalSound.CoinRev();
			}

			time = PrizeManage.GetMedalRecoveryTime();
		}
	}
	public static void  ScoreCount(int cnt)
	{
		// A spend comes out of score while score is positive, otherwise out of score_buy.
		if(cnt < 0){
			if(score > 0){
				score += cnt;
			}
			else{
				score_buy += cnt;
			}
		}
		else{
			score += cnt;
		}
		
		if(cnt < 0){
			use_mdl_cnt++;
		}
		else{
			plus_medal_cnt += cnt;
			if(cnt >= 2){
				PopUp_FastImpact pop_up_fastimpact = null;
				// The last pop_up prefab is spawned for every gain of two or more, and its
				// position anchors the digits.
				pop_up_fastimpact = (PopUp_FastImpact)GameObject.Instantiate(Score.MyObj.pop_up[Score.MyObj.pop_up.Length - 1], Vector3.zero, Quaternion.identity);//3つ以上は共通
				Vector2 pos = pop_up_fastimpact.GetPosition();
				if(cnt >= 10){
					// For cnt = 23, tens is 2 and cnt becomes 3, so digit prefabs 2 and 3 are
					// placed 0.05 and 0.1 right of the anchor.
					int tens = cnt/10;
					cnt -= tens*10;
					pop_up_fastimpact = (PopUp_FastImpact)GameObject.Instantiate(Score.MyObj.pop_up[tens], Vector3.zero, Quaternion.identity);
					pop_up_fastimpact.SetPosition(new Vector2(pos.x + 0.05f,pos.y));

					pop_up_fastimpact = (PopUp_FastImpact)GameObject.Instantiate(Score.MyObj.pop_up[cnt], Vector3.zero, Quaternion.identity);
					pop_up_fastimpact.SetPosition(new Vector2(pos.x + 0.1f,pos.y));
				}
				else{
					pop_up_fastimpact = (PopUp_FastImpact)GameObject.Instantiate(Score.MyObj.pop_up[cnt], Vector3.zero, Quaternion.identity);
					pop_up_fastimpact.SetPosition(new Vector2(pos.x + 0.05f,pos.y));
				}
			}
		}
	}
	
	public static int GetTimeCount()
	{
		return time;
	}
	public static int GetScore()
	{
		return score;
	}
	public static int GetScoreBuy()
	{
		return score_buy;
	}
	
	public static int GetTotalScore()
	{
		return score + score_buy;
	}
	
	public static int GetAddMedalNum()
	{
		return plus_medal_cnt;
	}
	public static int GetUseMedalNum()
	{
		return use_mdl_cnt;
	}

	public virtual void OnApplicationPause(bool flg)//trueでポーズ状態
	{
		// Pausing records the time; resuming credits coins for the time away and shows welcome
		// when StateSystem.GetRegenNum is positive.
		if(flg){
			StateSystem.SaveDateTime();
		}else{
			StateSystem.AddBackGroundCoin();

			if(StateSystem.GetRegenNum() > 0){
				GameObject.Instantiate(welcome, Vector3.zero, Quaternion.identity);
			}
		}
	}

}
