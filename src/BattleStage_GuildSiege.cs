using UnityEngine;
using System.Collections;

/// <summary>
/// Siege stage: every battle flow step just yields one frame, so only the UI scene, time limit and
/// camera update differ from the base stage.
/// </summary>
public sealed class BattleStage_GuildSiege : BattleStage
{
    public Camera eventCamera;
    public EventCameraSequenceInfo sequenceInfo;

	protected override string GetSceneName_BattleUI()
	{
		return "battleUI_GuildSiege";
	}
    /// <summary>
    /// Fixed 300 seconds, five minutes, unlike the other stages, which read their limit from
    /// GameDB.
    /// </summary>
    public override int GetFieldBattleTime()
    {
        return 300; // 5분
    }

    protected override void UpdateBattleStage()
	{
        // The center camera only follows the fight while the battle is playing; after it stops the
        // camera stays where it was.
        if (IsPlaying)
        {
            UpdateBattleCenterCamera();
        }
    }
    
	protected override IEnumerator OnProcess_Win()
	{
		yield return null; 
	}

	protected override IEnumerator OnProcess_Lose()
	{
		yield return null; 
	}

	protected override IEnumerator OnProcess_TimeOver()
	{
        yield return null;
	}

	protected override IEnumerator OnProcess_Continue()
	{
		yield return null;  
	}

	//------------------------------------------------------------------

	protected override IEnumerator OnCache()
	{
        yield return null;
	}

	protected override IEnumerator OnProcess_FirstBattleStart()
	{
        yield return null;
	}

	protected override IEnumerator OnProcess_NextBattleStart( int _field_index )
	{
        yield return null;
	}

	protected override IEnumerator OnProcess_FieldClear()
	{
		yield return null; 
	}

	//------------------------------------------------------------------

    protected override IEnumerator OnProcess_GenerateFirstFieldPlayer()
	{
        yield return null;
	}

	protected override IEnumerator OnProcess_GenerateNextFieldPlayer()
	{
		yield return null; 
	}


	protected override IEnumerator OnProcess_GenerateCurFieldActor()
	{
        yield return null;
	}
}
