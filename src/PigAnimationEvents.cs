/*
 * Plays the matching sound through PigTVSoundsManager whenever a pig clip's event calls one of the
 * handlers, and spaces out repeats. All handlers share lastAnimationType and repeat. A call for a
 * different clip than last time plays at once and clears repeat. Further calls for the same clip
 * alternate: one is skipped and the next plays. A clip that fires its event each cycle is
 * therefore heard every second cycle. The handlers are never called in this code, so their names
 * must match the callers' names.
 */
using UnityEngine;

public class PigAnimationEvents : MonoBehaviour {
	
	/// <summary>
	/// Holds one value per handler plus none. None is the start value, so the very first event of
	/// any kind plays its sound.
	/// </summary>
	private enum AnimationType{       	
		ActionIdle ,
		ActionToAngryIdle ,
		AngryIdleAction ,
		AngryIdlepigFunny ,
		AngryIdlepigHorror ,
		AngryIdleRomance ,
		funnyIdle ,
		horryIdle ,
		horryToAngryIdle ,
		pigAngryIdle ,
		pigAngryRandomIdle ,
		pigAngryTransition ,
		pigAnnoyed ,
		pigWatchTVHappyIdle ,
		romanceIdle ,
		romanceToAngryIdle ,
		watchToAnnoyed,
		none
	}
	
	/// <summary>
	/// Shared by all handlers, so switching to any other clip and back restarts the alternation
	/// with an immediate sound.
	/// </summary>
	private AnimationType lastAnimationType = AnimationType.none;
	
	/// <summary>
	/// When false, the next call for the same clip is skipped; when true, it plays. Every handler
	/// sets it to false on a clip change.
	/// </summary>
	private bool repeat;
	
	/// <summary>
	/// Example for three ActionIdle calls in a row after another clip: the first plays and leaves
	/// repeat false. The second only sets repeat true. The third plays and sets it false again.
	/// </summary>
	void ActionIdle()
	{
		if(lastAnimationType != AnimationType.ActionIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_ActionIdle");
			lastAnimationType = AnimationType.ActionIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_ActionIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Same alternation, keyed on ActionToAngryIdle; a call to any other handler in between makes
	/// the next call here play at once.
	/// </summary>
	void ActionToAngryIdle()
	{
		if(lastAnimationType != AnimationType.ActionToAngryIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_ActionToAngryIdle");
			lastAnimationType = AnimationType.ActionToAngryIdle;
			repeat=false;
		}
		else if ( repeat == true)
		{
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_ActionToAngryIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Each handler passes its own name after the 3D_animal_pig_ prefix as the sound key. A new
	/// clip therefore needs a handler, an enum value and a key.
	/// </summary>
	void AngryIdleAction()
	{
		if(lastAnimationType != AnimationType.AngryIdleAction)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdleAction");
			lastAnimationType = AnimationType.AngryIdleAction;
			repeat=false;
		}		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdleAction");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Plays when entered from a different clip, then on every second call in a row.
	/// </summary>
	void AngryIdlepigFunny()
	{
		if(lastAnimationType != AnimationType.AngryIdlepigFunny)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdlepigFunny");
			lastAnimationType = AnimationType.AngryIdlepigFunny;
			repeat=false;
		}		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdlepigFunny");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Calls in a row here produce sound on the first, third, fifth and so on.
	/// </summary>
	void AngryIdlepigHorror()
	{
		if(lastAnimationType != AnimationType.AngryIdlepigHorror)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdlepigHorror");
			lastAnimationType = AnimationType.AngryIdlepigHorror;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdlepigHorror");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Setting lastAnimationType in the first branch is what sends later calls to the repeat
	/// toggle.
	/// </summary>
	void AngryIdleRomance()
	{
		if(lastAnimationType != AnimationType.AngryIdleRomance)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdleRomance");
			lastAnimationType = AnimationType.AngryIdleRomance;
			repeat=false;
		}		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_AngryIdleRomance");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// The lower-case name stands as is; the enum value and the sound key use the same spelling.
	/// </summary>
	void funnyIdle()
	{
		if(lastAnimationType != AnimationType.funnyIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_funnyIdle");
			lastAnimationType = AnimationType.funnyIdle;
			repeat=false;
		}		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_funnyIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Repeat is cleared on entry, so a toggle left over from another clip does not carry in.
	/// </summary>
	void horryIdle()
	{
		if(lastAnimationType != AnimationType.horryIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_horryIdle");
			lastAnimationType = AnimationType.horryIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_horryIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// A transition handler with the same alternation as the idle ones.
	/// </summary>
	void horryToAngryIdle()
	{
		if(lastAnimationType != AnimationType.horryToAngryIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_horryToAngryIdle");
			lastAnimationType = AnimationType.horryToAngryIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_horryToAngryIdle");
		}else{
			repeat = true;
		}
	}	
	
	/// <summary>
	/// Same rule of first call, then every second call, keyed on pigAngryIdle.
	/// </summary>
	void pigAngryIdle()
	{
		if(lastAnimationType != AnimationType.pigAngryIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAngryIdle");
			lastAnimationType = AnimationType.pigAngryIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAngryIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Repeated calls alternate between silent and audible.
	/// </summary>
	void pigAngryRandomIdle()
	{
		if(lastAnimationType != AnimationType.pigAngryRandomIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAngryRandomIdle");
			lastAnimationType = AnimationType.pigAngryRandomIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAngryRandomIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Entry from any other handler plays at once and resets repeat.
	/// </summary>
	void pigAngryTransition()
	{
		if(lastAnimationType != AnimationType.pigAngryTransition)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAngryTransition");
			lastAnimationType = AnimationType.pigAngryTransition;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAngryTransition");
		}else{
			repeat = true;
		}
	}	
	
	/// <summary>
	/// Same pattern; only the enum value and the sound key differ.
	/// </summary>
	void pigAnnoyed()
	{
		if(lastAnimationType != AnimationType.pigAnnoyed)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAnnoyed");
			lastAnimationType = AnimationType.pigAnnoyed;
			repeat=false;
		}
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigAnnoyed");
		}else{
			repeat = true;
		}
	}	
	
	/// <summary>
	/// Two calls in a row give one sound; four give two.
	/// </summary>
	void pigWatchTVHappyIdle()
	{
		if(lastAnimationType != AnimationType.pigWatchTVHappyIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigWatchTVHappyIdle");
			lastAnimationType = AnimationType.pigWatchTVHappyIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_pigWatchTVHappyIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// Same alternation, keyed on romanceIdle.
	/// </summary>
	void romanceIdle()
	{
		if(lastAnimationType != AnimationType.romanceIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_romanceIdle");
			lastAnimationType = AnimationType.romanceIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_romanceIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// The first call after another clip plays; the next is skipped.
	/// </summary>
	void romanceToAngryIdle()
	{
		if(lastAnimationType != AnimationType.romanceToAngryIdle)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_romanceToAngryIdle");
			lastAnimationType = AnimationType.romanceToAngryIdle;
			repeat=false;
		}
		
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_romanceToAngryIdle");
		}else{
			repeat = true;
		}
	}
	
	/// <summary>
	/// No handler sets none, so none holds only before the first event.
	/// </summary>
	void watchToAnnoyed()
	{
		if(lastAnimationType != AnimationType.watchToAnnoyed)
		{			
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_watchToAnnoyed");
			lastAnimationType = AnimationType.watchToAnnoyed;
			repeat=false;
		}
		else if ( repeat == true){
			repeat = false;
			PigTVSoundsManager.instance.PlayAnimationSound("3D_animal_pig_watchToAnnoyed");
		}else{
			repeat = true;
		}
	}
			
}
