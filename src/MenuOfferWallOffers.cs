/*
 * Builds the offer wall's social buttons: a Facebook like that opens the page, a Twitter follow,
 * and a tweet allowed once per TweetResetTimeInHours, followed by the house-ad buttons. Follow and
 * tweet rewards are not paid inside their callbacks; a success sets a to-collect flag in
 * PlayerPrefs and queues a handler on OnAppResumeRewardCompletions that checks for uncollected
 * rewards and refreshes the slot.
 */
using UnityEngine;
using System;
using TorriRo;

public partial class MenuOfferWall
{
	private const string FacebookPageUrl = "http://www.facebook.com/TorriRo";
	private const string TwitterUserName = "TorriRo";
	const string TwitterLastTweetTimeKey = "twt_last_tweet_time";

	void CreateOfferButtons()
	{
		facebookOfferBtn = CreateOfferButton("Like Us On Facebook", "Get " + Facebook_Like_Reward.ToString("N0") + " coins!", "i-icon-reward-facebook", true, OfferWallSlot.eRewardType.Coins, Facebook_Like_Reward, (OfferWallSlot slot) =>
		{
			didClickFB = true;
			Application.OpenURL(FacebookPageUrl);
		});
		fbSlot = facebookOfferBtn;
		UpdateFBSlot();

		twitterSlot = CreateOfferButton("Follow Us On Twitter", "Get " + Twitter_Follow_Reward.ToString("N0") + " coins!", "i-icon-reward-twitter", false, OfferWallSlot.eRewardType.Coins, Twitter_Follow_Reward, (OfferWallSlot slot) =>
		{
			AVTwitterUnity.Instance.FollowUser(TwitterUserName, (string user) =>
			{
				PlayerPrefs.SetInt(TwitterFollowRewardToCollectKey, 1);
				PlayerPrefs.Save();
				OnAppResumeRewardCompletions += () =>
				{
					CheckForUncollectedRewards();
					UpdateTwitterSlot();
				};
			});
		});
		UpdateTwitterSlot();

		CreateOfferButton("Tweet About Us", "Get " + Twitter_Tweet_Reward.ToString("N0") + " coins!", "i-icon-reward-twitter", false, OfferWallSlot.eRewardType.Coins, Twitter_Tweet_Reward, (OfferWallSlot slot) =>
		{
			if (!CanTweet())
			{
				return;
			}

			AVTwitterUnity.Instance.PostMessage("I'm playing Angry Gran Run on my phone! Get it at", "http://bit.ly/RBnqnX", new string[] { "AngryGran" }, () =>
			{
				PlayerPrefs.SetInt(TwitterTweetRewardToCollectKey, 1);
				// This stored time is what CanTweet measures the cooldown from.
				AVPrefs.SetDateTime(TwitterLastTweetTimeKey, DateTime.Now);
				AVPrefs.Save();
				OnAppResumeRewardCompletions += () =>
				{
					CheckForUncollectedRewards();
					UpdateTwitter2Slot(false);
				};
			});
		});
		// The slot is drawn as available only if the cooldown has already passed.
		UpdateTwitter2Slot(CanTweet());

		AddHouseAdOfferButtons();
	}

	private static bool CanTweet()
	{
		// With no stored time the default is tick 0, so a player who never tweeted can tweet; if
		// the reset were 24 hours, a tweet 23 hours ago would block and one 24 hours ago would
		// not.
		return DateTime.Now - AVPrefs.GetDateTime(TwitterLastTweetTimeKey, new DateTime(0L)) >= TimeSpan.FromHours(TweetResetTimeInHours);
	}
}
