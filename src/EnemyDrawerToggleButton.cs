/*
 * A toggle button whose normal, hover, pressed and unusable looks come from one image set in one
 * of three variants, with an optional icon and charge counter drawn on top. CreateNew builds all
 * the sprites, the optional selection borders and a box collider. Callers must set OverlayIcon
 * before Charges, because the charge text and its dark backing are attached to the icon. A press
 * counts only if the pointer stays over the button until release, which the movedOut flag tracks
 * across Unity's mouse messages.
 */
using UnityEngine;

public class EnemyDrawerToggleButton : ToggleButton {
	
	protected SpriteBase overlayIcon; //shown over the normal sprite to convey icon
	protected SpriteBase chargeBG;
	protected TextMeshBase chargeNum;
	protected int charges; //display the number of charges of the item stored by this button
	
	protected bool movedOut; //detect if the player moved outside the button and released.
	
	//mixed usage for button
	protected EnemyPanelInteractionType interactionType;
	protected InventoryItem interactionItem;

	//used to switch to show disabled icon.
	protected SpriteBase notUsableNormalSprite;
	protected SpriteBase usableNormalSprite;
	
	public EnemyPanelInteractionType InteractionType { 
		get { return interactionType; } 
		set {
			interactionType = value;
		}
	}
	
	public InventoryItem InteractionItem {
		get {
			return interactionItem; 
		} 
		set {
			interactionItem = value;
		}
	}
	
	public SpriteBase OverlayIcon { 
		get { return overlayIcon; } 
		set {
			// Setting a new icon destroys the previous one before the new one is attached.
			if ( overlayIcon != null ) {
				overlayIcon.Destroy();
			}
			overlayIcon = value;
			AddChild( overlayIcon );
			// Centres the icon using buttonWidth and height, and puts it in front at z -0.1.
			overlayIcon.gameObject.transform.localPosition = new Vector3( ( buttonWidth - overlayIcon.Width ) / 2.0f, ( height - overlayIcon.Height ) / 2.0f, -0.1f );
		} 
	}
	
	public int Charges {
		get { return charges; }
		set {
			// Each assignment destroys the existing counter and its backing before deciding
			// whether to draw new ones. Setting 0 or a negative number therefore just removes the
			// counter.
			charges = value;
			if ( chargeNum != null ) {
				chargeNum.Destroy();
				chargeBG.Destroy();
			}
			if ( charges > 0 ) {
				// OverlayIcon must already be set, because both new objects are parented to it.
				chargeNum = TextMeshBase.CreateNew( "fonts/Arial 24" );
				chargeNum.Text = "!#w#!" + charges;
				overlayIcon.AddChild( chargeNum );
				chargeNum.transform.localPosition = new Vector3( 0, 0 + chargeNum.Height, -0.1f );
				
				// The backing is sized from the measured text, so it has to be created after the
				// text is filled in. Its z of -0.05 keeps it behind the text at -0.1.
				chargeBG = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/fog", 20, 20, chargeNum.Width, chargeNum.Height );
				overlayIcon.AddChild( chargeBG );
				chargeBG.SetColor( new Color( 0, 0, 0, 0.7f ) );
				chargeBG.transform.localPosition = new Vector3( 0, 0, -0.05f );
			}
		}
	}

	protected bool clickable = true;
	public bool Clickable { 
		get {
			return clickable;
		}
		set {
			clickable = value;
		}
	}

	// Can toggle button be pushed?
	public override bool ButtonEnabled {
		get {
			return base.ButtonEnabled;
		}
		set {
			// Enabling restores the overlay icon to white, undoing the 0.3 grey that LookDisabled
			// applies.
			base.ButtonEnabled = value;
			if(ButtonEnabled && OverlayIcon != null)
				OverlayIcon.SetColor(Color.white);
		}
	}
	
	#region Creation
	
	public static EnemyDrawerToggleButton CreateNew( int _variant = -1, bool _inDrawer = true ) {
		GameObject buttonObject = new GameObject( "EnemyDrawerToggleButton" );
		EnemyDrawerToggleButton drawerButton = ( EnemyDrawerToggleButton ) buttonObject.AddComponent( typeof( EnemyDrawerToggleButton ) );
		int imageset = 79872;
		
		//randomly assign a variant of background
		int variant = _variant;
		// A negative variant picks one at random. Random.Range with int bounds excludes the
		// maximum, so the result is 0, 1 or 2.
		if ( _variant < 0 ) {
			variant = Random.Range( 0, 3 );
		}
		// Addition binds tighter than |, so the variant is added to each offset before the OR. For
		// example, variant 1 gives offsets 1 (normal), 7 (hover), 4 (pressed) and 10 (unusable).
		int normalSpriteNum = imageset | 0 + variant;
		int mouseOverSpriteNum = imageset | 6 + variant;
		int clickedSpriteNum = imageset | 3 + variant;
		int notUsableNormalSpriteNum = imageset | 9 + variant;
		
		float itemWidth = 1.6333333f;
		float itemHeight = 1.2333333f;
		
		drawerButton.usableNormalSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( normalSpriteNum, itemWidth, itemHeight );
		drawerButton.notUsableNormalSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( notUsableNormalSpriteNum, itemWidth, itemHeight );
		drawerButton.clickedSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( clickedSpriteNum, itemWidth, itemHeight );
		drawerButton.mouseOverSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( mouseOverSpriteNum, itemWidth, itemHeight );
		
		drawerButton.normalSprite = drawerButton.usableNormalSprite;
		// The toggled and toggled-hover states get their own sprite objects, loaded from the same
		// numbers as pressed and hover. This lets the border below be added to the toggled sprite
		// without touching the pressed one.
		drawerButton.toggleSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( clickedSpriteNum, itemWidth, itemHeight );
		drawerButton.mouseOverToggleSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( mouseOverSpriteNum, itemWidth, itemHeight );
		// disabledSprite and notUsableNormalSprite are the same object. The border added to it
		// below therefore also appears whenever ShowAsUnusable makes it the normal sprite.
		drawerButton.disabledSprite = drawerButton.notUsableNormalSprite;
		drawerButton.currentSprite = drawerButton.normalSprite;
		
		if ( _inDrawer ) {
			//As a drawer button (in inventory), it needs an additional border sprite for the toggle
			float xInset = 0.033333335f;
			float yInset = 0.06666667f;
			SpriteBase toggleSelectedBorder = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/UI/panels/EnemySelectedPanel", new Vector4( 54, 443, 106, 495 ), 1.7333333f, 1.7333333f );
			drawerButton.toggleSprite.AddChild( toggleSelectedBorder );
			// Centres the border on the toggled sprite using the half sizes, then shifts it by the
			// two insets.
			toggleSelectedBorder.transform.localPosition = new Vector3( xInset + drawerButton.toggleSprite.HalfWidth - toggleSelectedBorder.HalfWidth, yInset + drawerButton.toggleSprite.HalfHeight - toggleSelectedBorder.HalfHeight );
		
			SpriteBase disabledSelectedBorder = SpriteLoader.GetSpriteLoader().CreateSprite( "textures/UI/panels/EnemySelectedPanel", new Vector4( 107, 443, 159, 495 ), 1.7333333f, 1.7333333f );
			drawerButton.disabledSprite.AddChild( disabledSelectedBorder );
			disabledSelectedBorder.transform.localPosition = new Vector3( xInset + drawerButton.disabledSprite.HalfWidth - disabledSelectedBorder.HalfWidth, yInset + drawerButton.disabledSprite.HalfHeight - disabledSelectedBorder.HalfHeight );
		}
		
		// normalSprite refers to usableNormalSprite, so the unusable sprite is attached only once,
		// as disabledSprite.
		drawerButton.AddChild( drawerButton.clickedSprite );
		drawerButton.AddChild( drawerButton.mouseOverSprite );
		drawerButton.AddChild( drawerButton.normalSprite );
		drawerButton.AddChild( drawerButton.toggleSprite );
		drawerButton.AddChild( drawerButton.mouseOverToggleSprite );
		drawerButton.AddChild( drawerButton.disabledSprite );
		
		drawerButton.Width = itemWidth;
		drawerButton.Height = itemHeight;
				
		drawerButton.buttonAttachment = drawerButton.gameObject.AddComponent<ButtonAttach>();
  		drawerButton.collider = drawerButton.gameObject.AddComponent<BoxCollider>();
  		// Uses the full bounds size, with the centre moved by one extent so the box covers the
  		// area from the local origin outward.
  		drawerButton.collider.size = drawerButton.currentSprite.renderer.bounds.extents * 2.0f;
		drawerButton.collider.center += drawerButton.currentSprite.renderer.bounds.extents;
		drawerButton.buttonAttachment.Button = drawerButton;
		
		drawerButton.currentSprite.transform.localPosition = new Vector3( 0, 0, 0 );
		return drawerButton;
	}
	
	protected UnityEngine.BoxCollider collider = null;
	/// <summary>
	/// Valid only after CreateNew has assigned the collider. Before that the field is null.
	/// </summary>
	public void SetColliderEnabled( bool _enabled ) {
		collider.enabled = _enabled;
	}
	#endregion
	
	#region Button Actions
	public override void FireEvent( InputEventType _inputEvent ) {
		// When the button is not clickable, every event passed to FireEvent is dropped.
		if ( clickable ) {
			base.FireEvent( _inputEvent );
		}
	}
	
	/// <summary>
	/// If the pointer has left during a drag, this keeps restoring the resting look so the button
	/// does not stay drawn as pressed.
	/// </summary>
	private void OnMouseDrag() {
		if ( movedOut ) {
			MouseOut();
		}
	}
	private void OnMouseDown() {
		// A new press clears the flag, so every press starts out as valid.
		movedOut = false;
	}
	
	private void OnMouseExit() {
		movedOut = true;
	}
	
	public override void MouseUp() {
		// A release that follows leaving the button is ignored, so no click fires.
		if ( !movedOut ) {
			base.MouseUp();
		}
	}
	public override void MouseOut() {
		if ( buttonEnabled ) {
			// Returns to the toggled or resting sprite depending on state, and skips the switch if
			// that sprite is null.
			if ( toggledOn ) {
				if ( toggleSprite != null ) {
					SwitchOutSprite( toggleSprite );
				}
			}
			else {
				if ( normalSprite != null ) {
					SwitchOutSprite( normalSprite );
				}
			}
		}
		else {
			LookDisabled();
		}

	}
	
	public override void LookDisabled() {
		base.LookDisabled();
		if ( overlayIcon != null ) {
			// Dims the overlay icon to match the disabled look. The ButtonEnabled setter turns it
			// back to white.
			overlayIcon.SetColor( new Color( 0.3f, 0.3f, 0.3f ) );
		}
	}
	
	#endregion

	#region interaction type display
	public void ShowAsUsable(){
		// Only the normalSprite reference changes. The visible sprite updates when the button next
		// switches to normalSprite, for example in MouseOut.
		normalSprite = usableNormalSprite;
	}
	
	public void ShowAsUnusable(){
		normalSprite = notUsableNormalSprite;
	}
	#endregion
	
	
}
