/*
 * Declares a UIElement subtype that adds no members of its own.
 */
using UnityEngine;

public class UIStillImage : UIElement
{
}
