/*
 * Builds a small square effect button from a background sprite, a border sprite, an icon sprite
 * and three text meshes, then fills them from an AppliedEffect. CreateNew() assembles the objects
 * and a box collider once. SetEffect can then be called any number of times to repaint the same
 * button, reusing those objects instead of creating new ones. The button never switches sprites on
 * hover or press and starts with its tooltip turned off, so its look comes only from the effect
 * data.
 */
using UnityEngine;

public class EffectButton : ButtonBase {

	private SpriteBase backgroundSprite;
	private SpriteBase borderSprite;
	private SpriteBase iconSprite;
	
	private TextMeshBase cornerText;
	private TextMeshBase cornerTextShadow1;
	private TextMeshBase cornerTextShadow2;
	
	public SpriteBase IconSprite { get { return iconSprite; } }
	
	/// <summary>
	/// Builds the empty button and then applies the effect. SetEffect reads the effect's fields, so
	/// the effect must not be null.
	/// </summary>
	public static EffectButton CreateNew( AppliedEffect _effect ) {
		EffectButton ret = EffectButton.CreateNew();
		ret.SetEffect( _effect );
		return ret;
	}

	public static EffectButton CreateNew() {
		// All four state sprites and the button's Width and Height share this one size, so the
		// button is a square two thirds of a unit across.
		float buttonScale = 0.6666667f;
		EffectButton effectButton = new GameObject( "Effect Button" ).AddComponent<EffectButton>();
		effectButton.normalSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( 47104, buttonScale, buttonScale );
		effectButton.AddChild( effectButton.normalSprite );
		
		// Hover, pressed and disabled slots get blank sprites. With sprite switching turned off
		// below, the normal sprite stays the one shown.
		effectButton.mouseOverSprite = SpriteLoader.GetSpriteLoader().CreateBlankSprite( buttonScale, buttonScale, false );
		effectButton.AddChild( effectButton.mouseOverSprite );
		
		effectButton.clickedSprite = SpriteLoader.GetSpriteLoader().CreateBlankSprite( buttonScale, buttonScale, false );
		effectButton.AddChild( effectButton.clickedSprite );
		
		effectButton.disabledSprite = SpriteLoader.GetSpriteLoader().CreateBlankSprite( buttonScale, buttonScale, false );
		effectButton.AddChild( effectButton.disabledSprite );
		
		effectButton.SpriteSwitchesEnabled = false;
		effectButton.enableTooltip = false;
		effectButton.currentSprite = effectButton.normalSprite;
		effectButton.currentSprite.Visible = true;
		
		effectButton.Width = buttonScale;
		effectButton.Height = buttonScale;
		
		
		effectButton.buttonAttachment = effectButton.gameObject.AddComponent<ButtonAttach>();
		BoxCollider collider = effectButton.gameObject.AddComponent<BoxCollider>();
		// Doubling the extents gives the full bounds size, and moving the centre by one extent
		// makes the box start at the local origin instead of being centred on it.
		collider.size = effectButton.currentSprite.renderer.bounds.extents * 2.0f;
		collider.center += effectButton.currentSprite.renderer.bounds.extents;
		effectButton.buttonAttachment.Button = effectButton;
		
		effectButton.currentSprite.transform.localPosition = new Vector3( 0, 0, 0 );
		effectButton.Color = effectButton.color;
		
		//Create and attach the border sprite.
		effectButton.borderSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( 47105, buttonScale, buttonScale );
		effectButton.AddChild( effectButton.borderSprite );
		// The border is placed at a smaller z than the icon below (-0.001), which layers it over
		// the icon.
		effectButton.borderSprite.transform.localPosition = new Vector3( 0, 0, -0.002f );
		
		//Create and attach the icon sprite.
		effectButton.iconSprite = SpriteLoader.GetSpriteLoader().GetSpriteFromNumber( 47105, buttonScale, buttonScale );
		effectButton.AddChild( effectButton.iconSprite );
		effectButton.iconSprite.transform.localPosition = new Vector3( 0, 0, -0.001f );
		
		//Create the text for the corner text.
		effectButton.cornerText = TextMeshBase.CreateNew( "fonts/Arial 16" );
		// The corner texts are children of the icon sprite, so the positions set in SetEffect are
		// relative to the icon.
		effectButton.iconSprite.AddChild( effectButton.cornerText );
		effectButton.cornerText.DefaultColor = Color.white;
		
		//Create the shadow text for the text shadows.
		effectButton.cornerTextShadow1 = TextMeshBase.CreateNew( "fonts/Arial 16" );
		effectButton.iconSprite.AddChild( effectButton.cornerTextShadow1 );
		effectButton.cornerTextShadow1.DefaultColor = Color.black;
		
		effectButton.cornerTextShadow2 = TextMeshBase.CreateNew( "fonts/Arial 16" );
		effectButton.iconSprite.AddChild( effectButton.cornerTextShadow2 );
		effectButton.cornerTextShadow2.DefaultColor = Color.black;
		
		
		return effectButton;
	}
	
	public void SetEffect( AppliedEffect _effect ) {
		//Set the different sprites.  Only change the border sprite if the effect has a border assocaited with it.
		if ( _effect.BorderStyle > -1 ) {
			// The border style is OR-ed into the base sheet number, so it picks a sprite within
			// that same group.
			borderSprite.ChangeSpriteTo( 47104 | _effect.BorderStyle, 0 );
			borderSprite.Visible = true;
		}
		else {
			borderSprite.Visible = false;
		}
		
		iconSprite.ChangeSpriteTo( _effect.SpriteNum, 0 );
		
		ToolTip = _effect.Description;
		
		//Set the corner text and the shadows, if they should be there.
		if ( !string.IsNullOrEmpty( _effect.CornerText ) ) {
			// Text goes into all three meshes before measuring, because cornerText.Width below
			// depends on the new string.
			cornerText.Text = _effect.CornerText;
			cornerTextShadow1.Text = _effect.CornerText;
			cornerTextShadow2.Text = _effect.CornerText;
			
			// These values align the text's right and top edges with the button's edges, and the
			// inset below pulls the text inward. For example, a button width of 0.6666667 and a
			// text width of 0.2 give an xPos of 0.4666667, so the main text sits at x 0.4333333.
			float xPos = normalSprite.Width - cornerText.Width;
			float yPos = normalSprite.Height - cornerText.Height;
			
			cornerText.transform.localPosition = new Vector3( xPos - 0.033333335f, yPos - 0.1f, -0.0017f );
			// Each shadow is offset by one extra inset, one to the left and one downward. Each
			// also gets a slightly larger z than the main text, so the pair outlines the text from
			// behind.
			cornerTextShadow1.transform.localPosition = new Vector3( xPos - 0.033333335f * 2, yPos - 0.1f, -0.0016f );
			cornerTextShadow2.transform.localPosition = new Vector3( xPos - 0.033333335f, yPos - 0.1f - 0.033333335f, -0.0015f );
			
			cornerText.Visible = true;
			cornerTextShadow1.Visible = true;
			cornerTextShadow2.Visible = true;
		}
		else {
			// Null or empty corner text hides all three meshes but leaves their previous strings
			// in place.
			cornerText.Visible = false;
			cornerTextShadow1.Visible = false;
			cornerTextShadow2.Visible = false;
		}
	}
}
