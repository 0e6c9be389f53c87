using UnityEngine;

/// <summary>
/// The pump's counter: while startScroll is set the amount rises and its digits scroll. Each digit
/// renderer shows a vertical strip of ten digits, units first.
/// </summary>
public class NumberManager : MonoBehaviour {
	public bool startScroll;
	[SerializeField]
	Renderer[] digits;
	/// <summary>Units per second.</summary>
	[SerializeField]
	float scrollSpeed = 2f;
	float amount;

	void Update(){
		if (startScroll) {
			amount += scrollSpeed * Time.deltaTime;
			ShowAmount();
		}
	}

	/// <summary>
	/// Settles the units digit on a whole number once the pump stops.
	/// </summary>
	public void AdjustUnitWhenStop(){
		amount = Mathf.Floor(amount + 0.5f);
		ShowAmount();
	}

	void ShowAmount(){
		float place = 1;
		foreach (Renderer digit in digits) {
			float digitValue = (amount / place) % 10;
			digit.material.SetTextureOffset("_MainTex", new Vector2(0, digitValue / 10.0f));
			place *= 10;
		}
	}
}
