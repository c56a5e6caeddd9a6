/*
 * Creates silent buttons whose hit area is an arbitrary mesh or a plain rectangle, with no press
 * visuals. The mesh overload instantiates a preloaded prefab and wires up its ButtonAttach and
 * MeshCollider. The width-and-height overload builds a two-triangle mesh and passes it through
 * that same path. The press and look overrides are empty, so the button only raises tooltip show
 * and hide events.
 */
using System.Collections.Generic;
using UnityEngine;

public class GhostButton : ButtonBase
{	
	public static GhostButton CreateNew( Mesh _collisionMesh )
	{
		// The prefab must already carry GhostButton, ButtonAttach and MeshCollider components,
		// because the lines below use what GetComponent returns.
		GameObject buttonObject = (GameObject) GameObject.Instantiate( SingletonBehaviour<ResourcePreloader>.instance.GhostButtonPrefab );
		GhostButton button = buttonObject.GetComponent<GhostButton>();
		ButtonAttach buttonAttach = buttonObject.GetComponent<ButtonAttach>();
		MeshCollider meshCollider = buttonObject.GetComponent<MeshCollider>();
		meshCollider.sharedMesh = _collisionMesh;
		buttonAttach.Button = button;
		button.PlaySounds = false;
		
		// Size comes from the mesh bounds. For example, a mesh spanning 2 by 1 gives a width of 2
		// and a height of 1.
		button.buttonWidth = _collisionMesh.bounds.size.x;
		button.height = _collisionMesh.bounds.size.y;
		return button;
	}
	
	public static GhostButton CreateNew( float _width, float _height )
	{
		List<Vector2> defaultUVs = new List<Vector2>();
		List<int> defaultTris = new List<int>();
		// Corners are added in the order (0,0), (w,0), (0,h), (w,h). The Vector3 values are
		// converted to Vector2 when added.
		defaultUVs.Add( new Vector3( 0, 0 ) );
		defaultUVs.Add( new Vector3( _width, 0 ) );
		defaultUVs.Add( new Vector3( 0, _height ) );
		defaultUVs.Add( new Vector3( _width, _height ) );
		
		// Triangles 0-2-3 and 0-3-1 split the rectangle along its diagonal from (0,0) to (w,h) and
		// together cover all of it.
		defaultTris.Add( 0 );
		defaultTris.Add( 2 );
		defaultTris.Add( 3 );
		defaultTris.Add( 0 );
		defaultTris.Add( 3 );
		defaultTris.Add( 1 );
		
		GhostButton ghostButton = CreateNew( SpriteLoader.GetSpriteLoader().CreateMeshPlane( defaultUVs, defaultUVs, defaultTris ) );
		ghostButton.name = "GhostButton";
		
		ghostButton.buttonWidth = _width;
		ghostButton.height = _height;
		
		return ghostButton;
	}
	
	public override void MouseOver()
	{
		// An enabled button shows a tooltip when it is visible and tooltips are on, and a disabled
		// one does so only if showTooltipsWhenDisabled is also set. A window tooltip, if one
		// exists after CreateDefaultWindowTooltip, takes priority over the plain text tooltip.
		if ( buttonEnabled ) {
			if ( Visible && enableTooltip ) {
				CreateDefaultWindowTooltip();
				if ( windowTooltip != null )
					EventManager.AddEvent( new ShowWindowTooltipEvent( WindowToolip, this ) );
				else if ( tooltip.Length > 0 )
					EventManager.AddEvent( new ShowMouseOverButtonEvent( tooltip, this ) );
			}
		}
		else if ( Visible && showTooltipsWhenDisabled && enableTooltip ) {
			CreateDefaultWindowTooltip();
			if ( windowTooltip != null )
				EventManager.AddEvent( new ShowWindowTooltipEvent( WindowToolip, this ) );
			else if ( tooltip.Length > 0 )
				EventManager.AddEvent( new ShowMouseOverButtonEvent( tooltip, this ) );
		}
	}
	
	public override void MouseOut()
	{
		// Sends the hide event on every mouse-out, whether or not a tooltip was shown.
		EventManager.AddEvent( new HideMouseOverButtonEvent() );
	}
	
	/// <summary>
	/// Press, release and the enable and disable looks all do nothing, so the button's appearance
	/// never changes through these calls.
	/// </summary>
	public override void MouseDown()
	{
		//Do nothing
	}
	
	public override void MouseUp()
	{
		//Do nothing
	}
	
	public override void LookDisabled()
	{
		//Do nothing
	}
	
	public override void LookEnabled()
	{
		//Do nothing
	}
}
