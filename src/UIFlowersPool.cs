/*
 * Builds and manages the stack of draggable flowers for one plant type, sized from the saved
 * reward counts. Start zeroes the count and runs Initialize, then calls DisplayNextFlower.
 * Initialize reads the saved data; on its first call it creates one flower instance per collected
 * plant, and on later calls it creates a single new one. All instances sit at this object's origin
 * and report back through OnUseFlower, which decrements the count and updates the on-screen
 * counter.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class UIFlowersPool : UIElement {

	[SerializeField]
	private UIDraggableImageFlower draggableImageFlowerPrefab;

	[SerializeField]
	private Collider dragCollider;
	
	[SerializeField]
	private UICountFlowers countFlowers;


	[SerializeField]
	private List<Collider> triggeringColliders;

	private int collectedFlowers;
	private InGameUISpace inGameUISpace;
	[SerializeField]
	private PlantType plantTypeEnum = PlantType.Plant_Pigtv;
	/// <summary>
	/// DisplayNextFlower rotates both queues in step.
	/// </summary>
	private Queue<UIDraggableImageFlower> draggableImageQueue;
	private Queue<string> flowersQueue;

	/// <summary>
	/// Decides whether Initialize builds the full pool or adds a single flower.
	/// </summary>
	private bool firstTimeLoadPlants = true;

	private List<UIDraggableImageFlower> uiDraggableImageFlowerList = new List<UIDraggableImageFlower>();
	public int CollectedFlowers{
		get{ return collectedFlowers;}
		set{ collectedFlowers = value;}
	}

	public List<UIDraggableImageFlower> UiDraggableImageFlowerList{
		get{
			return uiDraggableImageFlowerList;
		}
		set{
			uiDraggableImageFlowerList = value;
		}
	}

	
	void Start () {
		collectedFlowers = 0;
		Initialize();
		DisplayNextFlower();
	}

	protected virtual void Awake()
	{
		base.Awake();
	}
	
	/// <summary>
	/// Dequeues and re-enqueues, so the queues cycle without shrinking. When the count is positive
	/// the flower-name queue must not be empty, since Queue.Dequeue throws on an empty queue.
	/// </summary>
	public void DisplayNextFlower(){
		if(collectedFlowers > 0){
			UIDraggableImageFlower draggableImage = draggableImageQueue.Dequeue();
			string flower = flowersQueue.Dequeue();
			InitializeDraggableImage(draggableImage, flower);
			draggableImageQueue.Enqueue(draggableImage);
			flowersQueue.Enqueue(flower); //Endless loop
			
		}
	}
	
	private void InitializeDraggableImage(UIDraggableImageFlower draggableImage, string flower){
		// The sprite comes from the pool's plant type; the flower name is not used.
		draggableImage.SetSprite(plantTypeEnum.ToString ());
		draggableImage.transform.localScale = Vector3.one;
	}
	
	public void Initialize(){
		if(firstTimeLoadPlants){
			InitializeFlowerList();
			InitializePool();
			firstTimeLoadPlants = false;
		}else{
			InitializeFlowerList();
			InitializePlant();
		}
	}
	
	/// <summary>
	/// Method to initialize the flower list for the pool (Queue needs this to function properly)
	/// </summary>
	private void InitializeFlowerList(){
		
		// Keys in the Plant reward dictionary with a positive count become flower names. The count
		// is the saved value whose key equals this pool's plant type, or 0 if there is no such
		// key.
		flowersQueue = new Queue<string>(50);
		System.Type flowerType = GetFlowerType(plantTypeEnum);
		Dictionary<string,int> dictionary = null;
		
		dictionary = RewardLoaderSaver.GetInstance().GetRewardDictionary(flowerType);
		
		foreach( KeyValuePair<string,int> value in dictionary ){
			
			if( value.Value > 0 ){
				
				flowersQueue.Enqueue(value.Key);
			
			}
		}
		
		Dictionary<PlantType,int> collectedFlowersByType = RewardLoaderSaver.GetInstance().GetRewardDictionary<PlantType>();
		
		collectedFlowers = 0;
		foreach( KeyValuePair<PlantType,int> value in collectedFlowersByType ){
			if(value.Key == plantTypeEnum){
				
				collectedFlowers = collectedFlowers + value.Value;
				
			}
		}
		
	}

	private void InitializePlant()
	{
		// Later Initialize calls replace the queue with one that holds only the new flower;
		// earlier instances stay in the list.
		if( collectedFlowers > 0){
			countFlowers.SetCountFlowers(collectedFlowers);
			draggableImageQueue = new Queue<UIDraggableImageFlower>(collectedFlowers);
			var draggableImageFlower = (UIDraggableImageFlower)Instantiate(draggableImageFlowerPrefab);
			draggableImageFlower.OrginalFlowerPosition(this.transform.localPosition);
			// The type is set before Initialize so that the sprite lookup uses it.
			draggableImageFlower.SetPlantType(plantTypeEnum);
			draggableImageFlower.Initialize();
			this.UiDraggableImageFlowerList.Add(draggableImageFlower);
			draggableImageFlower.SetDragCollider(dragCollider);
			draggableImageFlower.SetTriggerColliders (triggeringColliders);
			draggableImageFlower.ShowSprite();
			draggableImageFlower.transform.parent = this.transform;
			draggableImageFlower.transform.localPosition = Vector2.zero;
			draggableImageFlower.OnDragStart += OnDragStart;
			draggableImageFlower.OnUseFlower += UseFlower;
			draggableImageQueue.Enqueue(draggableImageFlower);
		}
	}
	
	private void InitializePool(){
		countFlowers.SetCountFlowers(collectedFlowers);
		draggableImageQueue = new Queue<UIDraggableImageFlower>(collectedFlowers);
		// For example, a saved count of 3 creates three flowers stacked at the pool origin, and
		// the counter shows an offset of 0.3.
		for (int i=0; i<collectedFlowers; i++) {
			var draggableImageFlower = (UIDraggableImageFlower)Instantiate(draggableImageFlowerPrefab);
			draggableImageFlower.OrginalFlowerPosition(this.transform.localPosition);
			draggableImageFlower.SetPlantType(plantTypeEnum);
			draggableImageFlower.Initialize();
			this.UiDraggableImageFlowerList.Add(draggableImageFlower);
			draggableImageFlower.SetDragCollider(dragCollider);
			draggableImageFlower.SetTriggerColliders (triggeringColliders);
			draggableImageFlower.ShowSprite();
			draggableImageFlower.transform.parent = this.transform;
			draggableImageFlower.transform.localPosition = Vector2.zero;
			draggableImageFlower.OnDragStart += OnDragStart;
			draggableImageFlower.OnUseFlower += UseFlower;
			draggableImageQueue.Enqueue(draggableImageFlower);
		}
	}

	private void OnDragStart(UIElement draggableImage)
	{
	}

	private void UseFlower(UIElement draggableImage){
		
		// Both branches decrement the count, refresh the counter and drop the flower from the
		// list; at zero the call has no effect.
		if(collectedFlowers == 1)
		{
			collectedFlowers--;
			countFlowers.SetCountFlowers(collectedFlowers);
			UiDraggableImageFlowerList.Remove(draggableImage.GetComponent<UIDraggableImageFlower>());
		}else if(collectedFlowers > 0)
		{
			collectedFlowers--;
			countFlowers.SetCountFlowers(collectedFlowers);
			UiDraggableImageFlowerList.Remove(draggableImage.GetComponent<UIDraggableImageFlower>());
		}
	}

	/// <summary>
	/// Returns the flower type based on the enum
	/// </summary>
	/// <returns>The flower type.</returns>

	private System.Type GetFlowerType( PlantType aFlowerType ){
		// Returns Plant for any argument.
		System.Type flowerType = null;

		flowerType = typeof(Plant);

		return flowerType;
	}
}
