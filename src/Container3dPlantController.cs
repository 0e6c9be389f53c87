/*
 * Runs a three-stage tween chain that carries a picked-up Reward into the UI bag: shrink it in
 * place, pop it up at a UI move point, then shrink it while flying it to an in-bag point.
 * LeanTween onComplete callbacks, set through the shared ltParam, name the next method on this
 * GameObject, and each stage notifies UIContainer. Start must run first, since it caches the move
 * points and effect prefabs. The guard flags are never cleared in this class, so each stage runs
 * at most once per controller.
 */
using UnityEngine;
using DRATEREX;

public class Container3dPlantController : MonoBehaviour {

	private GameObject plantMovePoint;
	private GameObject plantMovePointInBag;
	private Reward objToMoveToContainer;

	private UIContainer uiContainer;

	private ParticleSystem plantEffect;
	private ParticleSystem plantPickUpEffect;

	private ParticleSystem plantEffectOnTopOfTheBag;
	private ParticleSystem plantOnTopOfTheBagEffect;

	private bool isGetingSmall;
	private bool isGetingBig;
	private bool isMovingToTheBag;

	/// <summary>
	/// Shared tween options: each stage overwrites onComplete before tweening, and the easeType set
	/// in stage one stays in effect for the later tweens built from it.
	/// </summary>
	LeanTweenParams ltParam = new LeanTweenParams();

	private void Start () {
		uiContainer = UIContainer.instance;
		plantMovePoint = uiContainer.PlantMovePoint;
		plantMovePointInBag = uiContainer.PlantMovePointInBag;
		plantEffect = UIContainer.instance.PlantEffect;
		plantEffectOnTopOfTheBag = UIContainer.instance.PlantEffectOnTopOfTheBag;
	}
	
	/// <summary>
	/// Stage one plays the pick sound, spawns a child copy of the pickup effect and shrinks the
	/// reward to zero over 0.7 s.
	/// </summary>
	public void MoveObjectToContainer ( Reward objToMove ){
		if(!isGetingSmall){
			EvsaTecHelper.PlayOneShot("event:/SFX/global/globalPickPlant", Camera.main.transform.position);
			isGetingSmall = true;
			this.objToMoveToContainer = objToMove;
			ltParam.onComplete = "MoveObjectToContainerComplete";
			ltParam.onCompleteTarget = this.gameObject;
			ltParam.easeType = LeanTweenType.easeInOutQuad;
			
			plantPickUpEffect = Instantiate(plantEffect) as ParticleSystem;
			plantPickUpEffect.transform.parent = transform;
			plantPickUpEffect.Play();

			// FixUFO and PigTv place the effect 0.2 above this object; every other scene uses 1.5.
			if((IScene.currentScene.sceneType == SceneType.FixUFO) || (IScene.currentScene.sceneType == SceneType.PigTv)){
				plantPickUpEffect.transform.localPosition = new Vector3(0,0.2f,0);
			
			}else{
				plantPickUpEffect.transform.localPosition = new Vector3(0,1.5f,0);
			}

			LeanTween.scale( objToMove.gameObject, Vector3.zero, 0.7f, ltParam.ToHash() );
		}
	}
	
	/// <summary>
	/// Stage two reports to UIContainer, plays feedback for the reward type and removes the pickup
	/// effect. It then moves the reward to the UI point and grows it to a scene-specific size over
	/// 0.55 s.
	/// </summary>
	public void MoveObjectToContainerComplete(){

		if(!isGetingBig){

			uiContainer.MoveObjectToContainerComplete();
			// Collectables play a subtype sound, plants update the collected-plant count, and
			// other types play the win sound.
			if(objToMoveToContainer.GetComponent<Reward>().rewardType == RewardType.Collectables){
				uiContainer.PlayPickUpRewardSoundBaseOnCollectableType(objToMoveToContainer.GetComponent<Reward>().GetRewardSubtypeString());
			}else if(objToMoveToContainer.GetComponent<Reward>().rewardType == RewardType.Plant){
				uiContainer.UpdateUICollectedPlantCount(objToMoveToContainer.GetComponent<Reward>().GetRewardSubtypeString());
			}else{
				EvsaTecHelper.PlayOneShot("event:/SFX/global/globalNewWin", Camera.main.transform.position);
			}
			Destroy(plantPickUpEffect.gameObject);

			isGetingBig = true;
			objToMoveToContainer.gameObject.transform.position = plantMovePoint.transform.position;
			
			objToMoveToContainer.transform.localEulerAngles = Vector3.zero;
			plantOnTopOfTheBagEffect = Instantiate(plantEffectOnTopOfTheBag) as ParticleSystem;
			plantOnTopOfTheBagEffect.transform.parent = transform;
			plantOnTopOfTheBagEffect.transform.localScale=Vector3.one;
			// The top-of-bag effect sits at the origin for FixUFO and Maze, 12.71 forward for
			// PigTv and GasStation, and 1.5 up elsewhere.
			if((IScene.currentScene.sceneType == SceneType.FixUFO) || (IScene.currentScene.sceneType == SceneType.Maze)){
				plantOnTopOfTheBagEffect.transform.localPosition = new Vector3(0,0f,0f);
			}else if(IScene.currentScene.sceneType == SceneType.PigTv){
				plantOnTopOfTheBagEffect.transform.localPosition = new Vector3(0,0f,12.71f);
			}
			else if(IScene.currentScene.sceneType == SceneType.GasStation){
				plantOnTopOfTheBagEffect.transform.localPosition = new Vector3(0,0f,12.71f);
			}else{
				plantOnTopOfTheBagEffect.transform.localPosition = new Vector3(0,1.5f,0);
			}
			plantOnTopOfTheBagEffect.Play();

			EvsaTecHelper.PlayOneShot("event:/SFX/global/globalNewWin", Camera.main.transform.position);

			ltParam.onComplete = "MoveObjectScaleUpComplete";
			ltParam.onCompleteTarget = this.gameObject;

			// Target scale is 0.6 for Maze and FixUFO, 0.4 for GasStation, 0.3 for FeedAlien and
			// PigTv, and 0.1 otherwise; Maze also tilts the reward 60 degrees about X.
			if(IScene.currentScene.sceneType == SceneType.Maze){
				LeanTween.scale( objToMoveToContainer.gameObject, new Vector3(0.6f,0.6f,0.6f), 0.55f, ltParam.ToHash() );
				objToMoveToContainer.transform.eulerAngles = new Vector3(60f,0.0f,0f);
			}else if(IScene.currentScene.sceneType == SceneType.FixUFO){
				LeanTween.scale( objToMoveToContainer.gameObject, new Vector3(0.6f,0.6f,0.6f), 0.55f, ltParam.ToHash() );
			}else if(IScene.currentScene.sceneType == SceneType.FeedAlien){
				LeanTween.scale( objToMoveToContainer.gameObject, new Vector3(0.3f,0.3f,0.3f), 0.55f, ltParam.ToHash() );
			}else if(IScene.currentScene.sceneType == SceneType.GasStation){
				LeanTween.scale( objToMoveToContainer.gameObject, new Vector3(0.4f,0.4f,0.4f), 0.55f, ltParam.ToHash() );
			}else if(IScene.currentScene.sceneType == SceneType.PigTv){
				LeanTween.scale( objToMoveToContainer.gameObject, new Vector3(0.3f,0.3f,0.3f), 0.55f, ltParam.ToHash() );
			}else{
				LeanTween.scale( objToMoveToContainer.gameObject, new Vector3(0.1f,0.1f,0.1f), 0.55f, ltParam.ToHash() );
			}
			isGetingBig = true;
		}
	}
	
	/// <summary>
	/// In stage three only the 1 s move carries the callback, so MoveObjectScaleUpCompleteDone
	/// fires while the 1.3 s shrink still has 0.3 s left to run.
	/// </summary>
	public void MoveObjectScaleUpComplete(){
		if(!isMovingToTheBag){
			isMovingToTheBag = true;
			ltParam.onComplete = "MoveObjectScaleUpCompleteDone";
			ltParam.onCompleteTarget = this.gameObject;
			LeanTween.scale( objToMoveToContainer.gameObject, Vector3.zero, 1.3f);
			LeanTween.move (objToMoveToContainer.gameObject, plantMovePointInBag.transform.position, 1f, ltParam.ToHash());
			uiContainer.MoveObjectScaleUpComplete();
		}
	}
	
	public void MoveObjectScaleUpCompleteDone(){
		uiContainer.MoveObjectInBagComplete();
	}

}
