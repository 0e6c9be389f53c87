// Stand-in for 2D Toolkit (not 2D Toolkit): a sprite keeps its colour and sprite id; ids are given
// to sprite names in the order they are first asked for. Nothing is drawn.
using System.Collections.Generic;
using UnityEngine;

public class tk2dBaseSprite : MonoBehaviour
{
	List<string> names = new List<string>();
	public Color color { get; set; }
	public int spriteId { get; set; }
	public int GetSpriteIdByName(string name)
	{
		if (!names.Contains(name)) names.Add(name);
		return names.IndexOf(name);
	}
	public tk2dBaseSprite() { color = Color.white; }
}

public class tk2dSprite : tk2dBaseSprite { }
