/*
 * Holds editor settings for a 2D placement tool: single or grid mode, place or replace, a category
 * filter, rotation options, a group name, grid counts and an offset.
 */
using UnityEngine;
using UnityEditor;

public class ScenePlacer2D : MonoBehaviour 
{
	public enum PlacementMode
	{
		SINGLE,
		GRID,
	}

	public enum ToolMode
	{
		PLACEMENT,
		REPLACEMENT,
	}

	public enum ObjectFilter
	{
		ALL,
		OBSTACLES,
		FLOORS,
		WALLS,
		DECORATION,
		SPECIAL,
		ZOMBIES,
	}

	public ToolMode ModeForTool;
	public PlacementMode Mode;
	public ObjectFilter Filter;

	public bool RandomizeRotation;
	public float Rotation;
	public string GroupName = "NewObject";

	public int NumberToPlace = 1;
	public int NumberToPlaceY = 1;

	public Vector2 PlacementOffset = Vector2.zero;
}
