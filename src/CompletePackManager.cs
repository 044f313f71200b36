/*
 * Plays the end-of-run results panel frame by frame. SetSometimes supplies score and coins and
 * starts Update's reveal of four panels, after which the score and then the coins count up. The
 * first time the coins finish, a prestige bar is filled, and PrestigeFilled then adds bonus coins,
 * saves the money and resumes the coin count. The second finish reveals the home and next buttons
 * disabled, runs an ad countdown and enables the buttons when it ends.
 */
using UnityEngine;
using UnityEngine.UI;

public class CompletePackManager : MonoBehaviour
{
	public RectTransform cap;
	public RectTransform scored;
	public RectTransform wincoin;
	public RectTransform prepack;
	public RectTransform home;
	public RectTransform next;

	public Text score;
	public Text coins;

	public RectTransform prestige;

	public AudioSource piehit;
	public AudioSource counter;

	private int scrfinal;
	private int scrcurrent;
	private int scrcounter;

	private int coinfinal;
	private int coincurrent;
	private int coincounter;

	private int counterstate;

	/// <summary>
	/// Divisor for count-up speed: 32 for the first count, 64 for the bonus coins.
	/// </summary>
	private int steps = 4;

	private int managetype;
	private int timemanage;
	private int addtime;

	/// <summary>
	/// 0 until the first ad countdown ends; after that the prestige message at 112 is skipped.
	/// </summary>
	private int prespacktype = 0;

	/// <summary>
	/// Set to -1 by PrestigeFilled, so the next coin finish goes to the buttons instead of filling
	/// the prestige bar again.
	/// </summary>
	private int previous;
	/// <summary>
	/// 1 or 2, from NewerPrestige or FirsterPrestige, picks the message sent to prepack; 0 sends
	/// none.
	/// </summary>
	private int newer;

	void Update()
	{
		// Frames are counted from SetSometimes: panels appear 8 frames apart from frame 16, and at
		// 48 the score count starts.
		if (this.managetype == 1)
		{
			this.timemanage++;
			if (this.timemanage == 16) {
				this.cap.gameObject.SetActive(true);
				this.piehit.Play ();
			} else if (this.timemanage == 24) {
				this.scored.gameObject.SetActive(true);
				this.piehit.Play ();
			} else if (this.timemanage == 32) {
				this.wincoin.gameObject.SetActive(true);
				this.piehit.Play ();
			} else if (this.timemanage == 40) {
				this.prepack.gameObject.SetActive(true);
				this.piehit.Play ();
			} else if (this.timemanage == 48) {
				this.counterstate = 1;
				this.managetype = 2;
				this.counter.Play();
			}
		}
		else if(this.managetype == 3)
		{
			this.timemanage++;
			if (this.timemanage == 32) {
				// Returning here ends the whole Update for this frame, so the ad and counter
				// blocks below also wait.
				if (this.home.gameObject.activeSelf)
					return;
				this.home.gameObject.SetActive(true);
				this.piehit.Play ();
				Button btn = this.home.gameObject.GetComponent<Button>();
				btn.enabled = false;
			} else if (this.timemanage == 48) {
				if (this.next.gameObject.activeSelf)
					return;
				this.next.gameObject.SetActive(true);
				this.piehit.Play ();
				this.managetype = 4;
				Button btn = this.next.gameObject.GetComponent<Button>();
				btn.enabled = false;
				// Starts a 128-frame countdown: the prestige message goes 16 frames in, ShowAdd at
				// 32 left, and the buttons are enabled at 0.
				this.addtime = 128;
			}
		}

		if (this.addtime > 0) {
			this.addtime--;

			if (this.prespacktype == 0 && this.addtime == 112)
			{
				if (this.newer == 1)
				{
					this.prepack.SendMessage ("NewPrestige");
				}
				else if (this.newer == 2)
				{
					this.prepack.SendMessage ("FirstPrestige");
				}
			}

			if (this.addtime == 32) {
				this.SendMessage ("ShowAdd");
			}

			if (this.addtime == 0) {
				this.SetBtns ();
				prespacktype = 1;
			}
		}
		
		if (this.counterstate == 1)
		{
			// Steps by scrcounter until the next step would reach the final score, then jumps to
			// it; a score of 0 gets there in the first frame.
			if(this.scrcurrent + this.scrcounter < this.scrfinal)
			{
				this.scrcurrent += this.scrcounter;
				this.score.text = "" + this.scrcurrent;
			}
			else if(this.scrcurrent <= this.scrfinal)
			{
				this.scrcurrent = this.scrfinal;
				// The final score shows as thousands with three decimals: 12345 gives 12.345,
				// 12050 gives 12.050, 12005 gives 12.005.
				this.score.text = "" + (this.scrcurrent / 1000);
				if(this.scrcurrent % 1000 < 10)
				{
					this.score.text += ".00" + (this.scrcurrent % 1000);
				}
				else if (this.scrcurrent % 1000 < 100)
				{
					this.score.text += ".0" + (this.scrcurrent % 1000);
				}
				else
				{
					this.score.text += "." + (this.scrcurrent % 1000);
				}

				this.counterstate = 2;
				this.counter.Play();
			}
		}
		else if(this.counterstate == 2)
		{
			if(this.coincurrent + this.coincounter < this.coinfinal)
			{
				this.coincurrent += this.coincounter;
				this.coins.text = "" + this.coincurrent;
			}
			else if(this.coincurrent <= this.coinfinal)
			{
				// Also reached in the first frame when the first step already meets the total (0 to 2
				// coins), so the bar is filled once, by this rule, whatever the coin count.
				this.coincurrent = this.coinfinal;
				this.coins.text = "" + this.coincurrent;
				this.counterstate = 3;

				if (this.previous == -1)
				{
					this.managetype = 3;
					this.timemanage = 0;
				}
				else
				{
					int mid = PlayerPrefs.GetInt ("missionid") + 1;
					// Bar fill is (mission number × 4) mod 10 plus 4 to 15, kept within 8 to 16;
					// mission 7 gives 8 plus 4 to 15, so 12 to 16 after clamping. Missions 1 to 4
					// get 26 to 31 instead.
					int presec = ((mid) * 4) % 10 + UnityEngine.Random.Range (4, 16);
					if (presec > 16)
						presec = 16;
					else if (presec < 8)
						presec = 8;
					
					if (mid <= 4)
						presec = UnityEngine.Random.Range (26, 32);
					
					this.prestige.SendMessage ("FillInBar", presec);
				}
			}
		}
	}

	public void SetBtns()
	{
		Button btn = this.home.gameObject.GetComponent<Button>();
		btn.enabled = true;
		
		btn = this.next.gameObject.GetComponent<Button>();
		btn.enabled = true;
	}

	public void SetSometimes(int[] nums)
	{
		steps = 32;
		this.scrfinal = nums[0];
		// Score steps are a 32nd of the total, at least 4. Coins step by total/32 when above 32,
		// else 1, raised to at least 2, so 320 coins count 10 per frame.
		this.scrcounter = this.scrfinal / this.steps;
		this.scrcurrent = 0;
		if (this.scrcounter < 4)
			this.scrcounter = 4;

		this.coinfinal = nums [1];
		if (this.steps < this.coinfinal)
			this.coincounter = this.coinfinal / this.steps;
		else
			this.coincounter = 1;
		if (this.coincounter < 2)
			this.coincounter = 2;
		
		this.coincurrent = 0;

		this.managetype = 1;
		this.timemanage = 0;
	}

	public void PrestigeFilled()
	{
		this.counterstate = 2;
		this.counter.Play ();
		this.steps = 64;
		int misid = PlayerPrefs.GetInt ("missionid");
		// Bonus = (craft id + 1) × 80 + mission number × 40 + a quarter of the coins counted so
		// far. Craft id 0, mission id 2 and 100 coins give 80 + 120 + 25 = 225, counted 3 per
		// frame.
		int extra = (PlayerPrefs.GetInt ("crfselid") + 1) * 80;
		extra += ((misid + 1) * 40);
		extra += this.coincurrent / 4;
		this.coinfinal += extra;
		if (this.steps < extra)
			this.coincounter = extra / this.steps;
		else
			this.coincounter = 1;
		if (this.coincounter < 2)
			this.coincounter = 2;
		
		this.previous = -1;
		// Saves the full total, bonus included, to money before the count shows it.
		int money = PlayerPrefs.GetInt ("money");
		money += this.coinfinal;
		PlayerPrefs.SetInt ("money", money);
	}

	public void SetAddAgain()
	{
		// Starts below 112, so a repeat countdown only shows the ad at 32 and re-enables the
		// buttons at 0.
		this.addtime = 80;
	}

	/// <summary>
	/// Removes the Animator from each of the six panels.
	/// </summary>
	public void SetAllAnims()
	{
		Destroy(this.cap.gameObject.GetComponent<Animator>());
		Destroy(this.scored.gameObject.GetComponent<Animator>());
		Destroy(this.wincoin.gameObject.GetComponent<Animator>());
		Destroy(this.home.gameObject.GetComponent<Animator>());
		Destroy(this.next.gameObject.GetComponent<Animator>());
		Destroy(this.prepack.gameObject.GetComponent<Animator>());
	}

	public void NewerPrestige()
	{
		this.newer = 1;
	}

	public void FirsterPrestige()
	{
		this.newer = 2;
	}
}
