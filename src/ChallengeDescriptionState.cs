/*
 * Popup describing one challenge before it is played. SetData is called after creation; it stores
 * the index, daily flag and type and fills the header and description. Play pushes the transition
 * into the challenge with those same three values. Close or Android back hides the GUI and pops
 * after 0.2 seconds.
 */
using UnityEngine;
using UnityEngine.UI;

public class ChallengeDescriptionState : DNGameState {
	public DNButtonUpDownIcon buttonPlay;
	public DNGuiObject buttonClose;
	public Text header;
	public Text descriptionText;

	int number;
	bool daily;
	ChallengeType challengeType;

	public override void Init()
	{
		buttonPlay.SetHandler(RunChallenge);
		buttonClose.SetHandler(OnCloseTouch);
	}

	public void SetData(int number, bool daily, ChallengeType challenge_type)
	{
		this.daily = daily;
		this.number = number;
		this.challengeType = challenge_type;
		
		// The header shows the index plus one, so index 0 reads as challenge 1.
		header.text = DNStringManager.GetInstance().GetString(Strings.CHALLENGE) + " " + (number + 1);

		// A header wider than 500 units is scaled down uniformly to fit 500; a width of 625 gives
		// a scale of 0.8.
		if(header.preferredWidth > 500)
		{
			header.transform.localScale = Vector3.one * 500 / header.preferredWidth;
		}

		// Daily challenges come from GameData by index. Others come from a newly built Challenges
		// list, normal or special. Any other type leaves the description unchanged.
		if(daily)
		{
			descriptionText.text = GameData.GetInstance().GetDaylyChallenge(number).GetDescription();
		}
		else
		{
			if(challenge_type == ChallengeType.normal)
			{
				descriptionText.text = (new Challenges()).all[number].GetDescription();
			}
			else if(challenge_type == ChallengeType.special)
			{
				descriptionText.text = (new Challenges()).special[number].GetDescription();
			}
		}
	}

	void OnCloseTouch()
	{
		RunHideGuiTweens();
		AddGameObject(new DNTimer(()=>
			{
				DNStateManager.GetInstance().PopState();
			}
				, 0.2f, 1));
	}

	public override void OnAndroidBackTouch()
	{		
		OnCloseTouch();
	}

	public void RunChallenge()
	{
		DNStateManager.GetInstance().PushState<DescriptionToChallengeTransitionState>().SetNumber(number, daily, challengeType);
	}
}
