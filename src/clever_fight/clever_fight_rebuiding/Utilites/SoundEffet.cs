/*
 * Plays sound effects gated by game settings: a mute switch of 1 silences everything, and effects
 * play only when the effect switch is 1.
 */
using System;

public class SoundSet
{
	
	public SoundType Type = SoundType.type_1;
	
	public bool IsRandom = true;
	public	bool	IsCardSound = false;
	public bool IsMonopolize= false;
	public int Card ;
	public ACTSoundType State;
	public	int	Sex;

}

public class SoundEffect
{
	
	/// <summary>
	/// The name is looked up under audios/.
	/// </summary>
	public	static void PlaySoundEffect(string Name)
	{
		if(Config.GameSetting.Instance().getmuteSwitch () ==1)
		{
		 	return ;
		}
		if(Config.GameSetting.Instance().getSoundEffectSwitch ()==1)
		{
			AudioManager.PlayEffectName("audios/"+Name);
		}
	}
	
	/// <summary>
	/// Resolves the clip from the SoundSet through AudioCfg; IsMonopolize selects PlayKuaiEffect
	/// instead of PlayEffectName.
	/// </summary>
	public	static	void	PlaySoundEffect(SoundSet St )
	{
		if(Config.GameSetting.Instance().getmuteSwitch () ==1)
		{
		 	return ;
		}
		if(Config.GameSetting.Instance().getSoundEffectSwitch ()!=1)
		{
			return ;
		}
		if(St.IsMonopolize )
		{
			AudioManager.PlayKuaiEffect (Config.AudioCfg.getSoundEffect(St));
		}
		else
		{
			AudioManager.PlayEffectName(Config.AudioCfg.getSoundEffect(St));
		}
	}
}
