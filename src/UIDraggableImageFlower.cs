/*
 * A draggable flower image that, when dropped, raycasts from the main camera at its own screen
 * position. Landing on one of its trigger colliders spends a plant from the saved rewards and
 * destroys the image; any other drop slides it back to its container. Each drag start plays a tone
 * for the plant type, and the tone's parameter cycles from 1 to 5. Awake runs Initialize, and the
 * pool calls Initialize again after SetPlantType so the sprite matches the assigned type.
 */
using UnityEngine;

public class UIDraggableImageFlower : UIDraggableImage {
	
	private PlantType plantTypeEnum;
	private Rigidbody myRigidbody;
	private tk2dSprite sprite;
	private Vector3 orginalFlowerPos;
	private Drag dragLogic;
	
	/// <summary>
	/// OnDragFall fires when a drop misses and OnUseFlower when it hits, in each case before the
	/// image is moved or destroyed.
	/// </summary>
	public delegate void DraggableImageFlowerEvent(UIDraggableImage draggableImage);
	public DraggableImageFlowerEvent OnDragFall;
	public DraggableImageFlowerEvent OnUseFlower;

	/// <summary>
	/// Each handled plant type has its own tone event and counter; other types play no tone.
	/// </summary>
	private EvsaTecEvent sfxPlant1VolumeEvent;
	private EvsaTecEvent sfxPlant2VolumeEvent;
	private EvsaTecEvent sfxPlant3VolumeEvent;
	private EvsaTecEvent sfxPlant4VolumeEvent;
	private EvsaTecEvent sfxPlant5VolumeEvent;
	
	private float plant1ToneValue;
	private float plant2ToneValue;
	private float plant3ToneValue;
	private float plant4ToneValue;
	private float plant5ToneValue;

	private Collider lastRaycastedCollider;
	public PlantType PlantTypeEnum{
		get{
			return plantTypeEnum;
		}
		set{
			plantTypeEnum = value;
		}
	}
	
	public void OrginalFlowerPosition( Vector3 orginalFlowerPosToSet ){
		orginalFlowerPos = orginalFlowerPosToSet;
		dragLogic = this.gameObject.GetComponent<Drag>();
	}

	protected override void Awake ()
	{
		Initialize();
	}

	/// <summary>
	/// The sprite is looked up by the plant type's enum name, so a tk2d sprite with exactly that
	/// name must exist.
	/// </summary>
	public void Initialize(){
		base.Awake();
		SetUpPlantSFX();
		myRigidbody = GetComponent<Rigidbody>();
		myRigidbody.isKinematic = true;
		sprite = GetComponentInChildren<tk2dSprite>();
		sprite.spriteId = sprite.GetSpriteIdByName(plantTypeEnum.ToString());
		// This static flag applies to every input detector, not just this image.
		UnityInputDetectorBehaviour.considerOnlyColliderWithScriptAttached = true;
	
	}
	public void SetPlantType( PlantType plantType ){
		plantTypeEnum = plantType;
	}
	
	public void SetSprite( string flower ){
		sprite.spriteId = sprite.GetSpriteIdByName(flower);
	}
	
	public void ActivePhysic(){
		myRigidbody.isKinematic = false;
	}
	
	public void DeactivePhysic(){
		myRigidbody.isKinematic = true;
	}
	
	public void HideSprite(){
		sprite.GetComponent<Renderer>().enabled = false;
	}
	
	public void ShowSprite(){
		sprite.GetComponent<Renderer>().enabled = true;
	}
	
	protected override void OnImageDragStart()
	{
		base.OnImageDragStart();
		SFXOnPlants();
		// The image is enlarged by 1.3 while dragged; GoBackToContainer resets its scale to one.
		this.transform.localScale = this.transform.localScale * 1.3f;
	}

	protected override void OnImageDragEnd()
	{
		base.OnImageDragEnd();
		RaycastHit hit;

		// Converts the UI-camera position to screen space so the ray is cast into the main
		// camera's world, up to 1000 units, against raycastBitmask.
		var rayScreenPoint = InGameUI.inGameUI.uiCamera.WorldToScreenPoint(this.transform.position);
		Ray ray = Camera.main.ScreenPointToRay(rayScreenPoint);
		if (Physics.Raycast (ray, out hit, 1000, (int)raycastBitmask)) {
			// Every triggering collider is checked against the single hit; with none hit the flower
			// goes back.
			foreach(Collider collider in triggeringColliders){
				if( hit.transform.GetComponent<Collider>() == collider ){
					lastRaycastedCollider = collider;
					Trigger();
					// A successful drop spends one saved plant of this type before the image is
					// destroyed.
					RewardLoaderSaver.GetInstance().RemovePlant(plantTypeEnum);
					UseFlower();
					return;
				}
			}
			GoBackToContainer();
		} else {
			GoBackToContainer();
		}
	}

	public Collider GetLastRaycastedCollider(){
		return lastRaycastedCollider;
	}

	public void UseFlower(){
		if(OnUseFlower != null)
		{
			OnUseFlower(this);
		}
		LeanTween.scale(this.gameObject, Vector3.zero, 0.1f );
		Destroy( this.gameObject );
	}

	private void GoBackToContainer(){
		if(OnDragFall != null)
		{
			OnDragFall(this);
		}
		LeanTweenParams ltParam =new LeanTweenParams();
		ltParam.easeType = LeanTweenType.easeInQuad;
		Vector3 dropPos = new Vector3(0,0,0);
		
		this.transform.localScale = Vector3.one;
		// Slides back over 0.6 s to the parent origin, which is where the pool places every
		// flower.
		LeanTween.moveLocal(this.gameObject, dropPos, 0.6f);
	}
	private void SetUpPlantSFX(){
		sfxPlant1VolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/feed/feedPlantTone1", false);
		sfxPlant2VolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/feed/feedPlantTone2", false);
		sfxPlant3VolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/feed/feedPlantTone3", false);
		sfxPlant4VolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/feed/feedPlantTone4", false);
		sfxPlant5VolumeEvent = EvsaTecHelper.GetEvent("event:/SFX/feed/feedPlantTone5", false);
	}

	private void SFXOnPlants(){
		if(plantTypeEnum == PlantType.Plant_GasStation){
			sfxPlant1VolumeEvent.Start();
			// The tone counter cycles 1, 2, 3, 4, 5, 1: at 5 it resets to 0 and the increment
			// makes it 1, and the clamp keeps it between 1 and 5.
			if(plant1ToneValue == 5.0){
				plant1ToneValue = 0;
			}
			sfxPlant1VolumeEvent.SetValue(Mathf.Clamp(plant1ToneValue+=1.0f, 1, 5.0f));
		}else if(plantTypeEnum==PlantType.Plant_Pigtv){
			sfxPlant2VolumeEvent.Start();
			if(plant2ToneValue == 5.0){
				plant2ToneValue = 0;
			}
			sfxPlant2VolumeEvent.SetValue(Mathf.Clamp(plant2ToneValue+=1.0f, 1, 5.0f));
		}else if(plantTypeEnum==PlantType.Plant_Earth){
			sfxPlant3VolumeEvent.Start();
			if(plant3ToneValue == 5.0){
				plant3ToneValue = 0;
			}
			sfxPlant3VolumeEvent.SetValue(Mathf.Clamp(plant3ToneValue+=1.0f, 1, 5.0f));
		}else if(plantTypeEnum== PlantType.Plant_Feedalien){
			sfxPlant4VolumeEvent.Start();
			if(plant4ToneValue == 5.0){
				plant4ToneValue = 0;
			}
			sfxPlant4VolumeEvent.SetValue(Mathf.Clamp(plant4ToneValue+=1.0f, 1, 5.0f));
		}else if(plantTypeEnum == PlantType.Plant_Blackhole){
			sfxPlant5VolumeEvent.Start();
			if(plant5ToneValue == 5.0){
				plant5ToneValue = 0;
			}
			sfxPlant5VolumeEvent.SetValue(Mathf.Clamp(plant5ToneValue+=1.0f, 1, 5.0f));
		}
	}
}
