/*
 * Amazon rating prompt. The player counts as having rated once asked, because AskToRate sets
 * AskedToRate to 1 before showing a yes/no box that opens the store page on yes.
 */
using TorriRo;
using UnityEngine;

public class AVRatingsManagerAmazon : AVRatingsManager 
{
    protected override void OnStart()
    {
        base.OnStart();
    }

    public override bool HasRated()
    {
        return PlayerData.AskedToRate == 1;
    }

    public override void AskToRate()
    {
        PlayerData.AskedToRate = 1;
        AVMsgBox.Show ("Add A Market Rating!","If you like Angry Gran Run please give us a rating! Your support is the source of our improvement!" ,  AVMsgBoxType.YES_NO, (AVMsgBoxResponse response) => {
            if(response == AVMsgBoxResponse.YES)
                Application.OpenURL("amzn://apps/android?p=com.torriro.zombierun");
        });
        // The base call runs immediately, not after the player answers.
        base.AskToRate();

    }
}
