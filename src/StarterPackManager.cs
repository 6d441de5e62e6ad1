/*
 * Runs a one-time starter-pack offer whose expiry is kept in PlayerPrefs. On the first Start, it
 * adds the configured amount to the current time and saves the result as an invariant-culture
 * string. StartTimer then reads that string back, and it hides the offer if the offer has expired
 * or was closed, writing StarterPack as 1. While the offer shows and ShopManagerNew's tutorial
 * state is shop_closed, Update writes the remaining time into two text fields each frame.
 * Otherwise it hides the button.
 */
using UnityEngine;
using System;
using System.Globalization;
using UnityEngine.UI;

public class StarterPackManager : MonoBehaviour
{
	public GameObject starterBtn;
	public GameObject starterDialogue;
	public Text expTimer;

	DateTime now;
	DateTime expirrrDate;
	DateTime expirrrTime;
	
	DateTime expiry;
	
	bool showStarter;

	public Text popUpTimer;

	[Serializable] public enum TimeToAdd
	{
		seconds,minutes,hours,days,months
	};

	public TimeToAdd _TimeFormat;
	public float _timeToAdd;

	string format="d.";
	CultureInfo provider = CultureInfo.InvariantCulture;
 
	void Start ()
	{
		if(PlayerPrefs.GetInt("StarterPackTime") != 1)
		{
			now=System.DateTime.Now;
			TimeLoader();
			print("ExpiryTimer: "+expiry);
			PlayerPrefs.SetString("ExpiryDate", expiry.ToString(provider));
			print("ExpiryDate: "+expiry.ToString());
			PlayerPrefs.SetInt("StarterPackTime",1);
			StartTimer();
		}
		else
		{
			StartTimer();
		}
	}

	/// <summary>
	/// Needs now set first. For months, _timeToAdd is cut to a whole number, so 1.9 adds one month.
	/// </summary>
	public void TimeLoader()
	{
		switch ( _TimeFormat )
		{
		case TimeToAdd.seconds:
			expiry=now.AddSeconds( _timeToAdd );
			break;
			
		case TimeToAdd.minutes:
			expiry=now.AddMinutes( _timeToAdd );
			break;
			
		case TimeToAdd.hours:
			expiry=now.AddHours( _timeToAdd );
			break;
			
		case TimeToAdd.days:
			expiry=now.AddDays( _timeToAdd  );
			break;
		
		case TimeToAdd.months:
			expiry=now.AddMonths( (int)_timeToAdd  );
			break;
		}
	}

	/// <summary>
	/// Clearing StarterPackTime makes a later Start compute a new expiry, but StartTimer still
	/// hides the offer while StarterPack is 1.
	/// </summary>
	public void Close()
	{
		PlayerPrefs.SetInt("StarterPack",1);
		showStarter=false;
		PlayerPrefs.SetInt("StarterPackTime",0);
	}


	void StartTimer()
	{
		if(PlayerPrefs.GetInt("StarterPack") != 1)
		{
			string expirrr = PlayerPrefs.GetString("ExpiryDate");
			// Reads with the same invariant culture used for writing, so the round trip does not
			// depend on the device locale.
			expiry=DateTime.Parse(expirrr, provider);
			print ("ExpiryStarter: " + expiry);
			showStarter = true;
			if(DateTime.Now > expiry)
			{
				showStarter = false;
				PlayerPrefs.SetInt("StarterPack",1);
			}
		}
		else
		{
			starterBtn.SetActive(false);
			showStarter=false;
		}
	}
	
	void Update () 
	{
		// Clears both flags, so the next Start sets a new expiry and shows the offer again.
		if(Input.GetKeyDown(KeyCode.L))
		{
			PlayerPrefs.SetInt("StarterPack",0);
			PlayerPrefs.SetInt("StarterPackTime",0);
		}
		// Needs a ShopManagerNew on the same GameObject.
		if(showStarter && GetComponent<ShopManagerNew>().tutorialState == ShopManagerNew.TutorialState.shop_closed)
		{
			if(DateTime.Now > expiry)
			{
				showStarter = false;
				PlayerPrefs.SetInt("StarterPack",1);
			}
			else
			{
				// Days always lead, so 2 days 3 hours splits into "2" and "03:04:05" and the last
				// day into "0" and "03:04:05".
				string s = (expiry - DateTime.Now).ToString(@"d\.hh\:mm\:ss");
				string[] s1;
				s1 = s.Split('.');;
				expTimer.text = s1[0]+" Days "+s1[1];
				// A zero goes before the day count, so 2 days 03:04:05 shows as 02:03:04:05.
				popUpTimer.text = "0"+s1[0]+":"+s1[1];
			}
		}
		else
		{
			// Also runs whenever the tutorial state is not shop_closed. Only StartTimer sets
			// showStarter, so the offer stays off for the rest of the scene even before expiry.
			starterBtn.SetActive(false);
			showStarter=false;
		}

	}

	public void starterBtnClick(bool show)
	{
		starterDialogue.SetActive(show);
	}
}
