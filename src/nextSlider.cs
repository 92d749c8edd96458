/*
 * Drives a three-page menu slider: the "next" and "previos" buttons move a static page index
 * between 1 and 3 and play tween animations on page sprites and labels. Start resets shared static
 * flags and reads unlock state from PlayerPrefs. Each click hides an arrow and starts a countdown,
 * and Update shows the arrow again once the countdown ends.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class nextSlider : MonoBehaviour
{
	public dfLabel lbl1;
	public dfLabel lbl2;
	public dfLabel lbl1_unlocked;
	public dfLabel lbl2_unlocked;
	public dfTextureSprite one;
	public dfTextureSprite two;
	public dfTextureSprite three;
	public dfTextureSprite two_Unlocked;
	public dfTextureSprite three_Unlocked;
	public dfTextureSprite main;
	public Texture2D[] tex;
	public dfButton prev;
	public dfButton next;
	/// <summary>
	/// timer counts down to re-showing an arrow; buttonNum records the last click (1 for next, 2
	/// for previos) and picks which arrow returns.
	/// </summary>
	private bool timerCheck;
	private float timer;
	private int buttonNum;
	/// <summary>
	/// count is static, so it persists between scenes; Start resets it to 1.
	/// </summary>
	public static int count = 1;
	public static int rcount = 3;
	private void Start()
	{
		MenuEvents.backbtn = false;
		Play.play = false;
		Time.timeScale = 1f;
		count = 1;
		// Unset keys read as 0, so overlays stay hidden until the flag is exactly 1.
		two_Unlocked.IsVisible = PlayerPrefs.GetInt("Unlocked2") == 1;
		three_Unlocked.IsVisible = PlayerPrefs.GetInt("Unlocked3") == 1;
	}
	public void OnClick(dfControl control, dfMouseEventArgs mouseEvent)
	{
		if (control.name == "next")
		{
			buttonNum = 1;
			if (count < 3)
			{
				count++;
				Debug.Log("" + count);
				if (count == 2)
				{
					timerCheck = true;
					timer = 2f;
					lbl1.IsVisible=true;
					if (two_Unlocked.IsVisible == true)
					{
						lbl1_unlocked.IsVisible=true;
					}
					two.GetComponent<dfTweenGroup>().Tweens[0].Play();
					two_Unlocked.GetComponent<dfTweenGroup>().Tweens[0].Play();
					one.GetComponent<dfTweenGroup>().Tweens[0].Play();
				}
				if (count == 3)
				{
					prev.IsVisible=false;
					timerCheck = true;
					timer = 2f;
					lbl2.IsVisible=true;
					if (three_Unlocked.IsVisible == true)
					{
						lbl2_unlocked.IsVisible=true;
					}
					three.GetComponent<dfTweenGroup>().Tweens[0].Play();
					three_Unlocked.GetComponent<dfTweenGroup>().Tweens[0].Play();
					two.GetComponent<dfTweenGroup>().Tweens[1].Play();
					two_Unlocked.GetComponent<dfTweenGroup>().Tweens[1].Play();
				}
			}
		}
		if (control.name == "previos")
		{
			buttonNum = 2;
			if (rcount > 0)
			{
				rcount--;
			}
			// The next.IsVisible check stops repeat clicks during the half-second wait, because
			// count only drops when the coroutine finishes.
			if (count == 3 && next.IsVisible)
			{
				next.IsVisible=false;
				timerCheck = true;
				timer = 1f;
				lbl2.IsVisible=false;
				if (three_Unlocked.IsVisible == true)
				{
					lbl2_unlocked.IsVisible=false;
				}
				three.GetComponent<dfTweenGroup>().Tweens[1].Play();
				two.GetComponent<dfTweenGroup>().Tweens[3].Play();
				three_Unlocked.GetComponent<dfTweenGroup>().Tweens[1].Play();
				two_Unlocked.GetComponent<dfTweenGroup>().Tweens[3].Play();
				StartCoroutine(wait());
			}
			// From page 2, count becomes 1, so the block below runs in the same click and hides
			// this button.
			if (count == 2)
			{
				next.IsVisible=false;
				timerCheck = true;
				timer = 1f;
				two.GetComponent<dfTweenGroup>().Tweens[2].Play();
				two_Unlocked.GetComponent<dfTweenGroup>().Tweens[2].Play();
				one.GetComponent<dfTweenGroup>().Tweens[1].Play();
				count--;
			}
			if (count == 1)
			{
				lbl1.IsVisible=false;
				if (two_Unlocked.IsVisible == true)
				{
					lbl1_unlocked.IsVisible=false;
				}
				control.IsVisible=false;
			}
		}
	}
	IEnumerator wait()
	{
		yield return new WaitForSeconds(.5f);
		count--;
	}
	private void Update()
	{
		// While either shared flag is set, the countdown pauses.
		if (MenuEvents.backbtn == false && Play.play == false)
		{
			if (timerCheck)
			{
				timer -= Time.deltaTime;
				// timerCheck is never cleared, so after expiry the chosen arrow is set visible
				// every frame.
				if (timer < 0f)
				{
					if (buttonNum == 1)
					{
						prev.IsVisible=true;
					}
					if (buttonNum == 2)
					{
						next.IsVisible = true;
					}
				}
			}
		}
	}
}
