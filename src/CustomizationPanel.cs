/*
 * Shows or hides a set of customization pools one at a time, with a fixed delay before each. Show
 * and Hide first run the base panel behaviour, then start a coroutine that goes through the pools
 * in array order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class CustomizationPanel : UIElement
{
  [SerializeField]
  private UICustomizationPool[] customizationPools;
  private StopWatch stopWatch;

  [SerializeField]
  private float hideShowCustomizationSpeed = 0.1f;

  public CustomizationPanel()
  {
  }

  protected override void Awake()
  {
    base.Awake();
  }

  public override void Show()
  {
    base.Show();

    StartCoroutine(ShowCustomizationPanelCoroutine());
  }

  public override void Hide()
  {
    base.Hide();

    StartCoroutine(HideCustomizationPanelCoroutine());
  }

  private IEnumerator ShowCustomizationPanelCoroutine()
  {
    foreach(var pool in customizationPools)
    {
      // The wait comes before each pool, so with a speed of 0.1 and three pools, the last pool
      // appears after 0.3 seconds.
      yield return new WaitForSeconds(this.hideShowCustomizationSpeed);
      pool.Show();
    }
  }

  private IEnumerator HideCustomizationPanelCoroutine()
  {
    foreach (var pool in customizationPools)
    {
      yield return new WaitForSeconds(this.hideShowCustomizationSpeed);
      // Each pool is hidden with false, using the same staggered timing as showing.
      pool.Hide(false);
    }
  }
}
