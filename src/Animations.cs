using UnityEngine;
using System.Collections.Generic;

public enum ParticleShaderEnum { additive, additive_soft, alpha_blended, multiply_double }

/// <summary>
/// Base of the animations. Play starts one after a delay: it shows, starts its child animations
/// (each after its own delay) and runs in frame time until its own run is over and its children are
/// done; then it stops, and is destroyed when asked. Before it starts it is hidden.
/// </summary>
public class AnimBase : DDGameObject
{
	#region Data vars
	/// <summary>
	/// Seconds from the start until the run is over; 0 runs until stopped.
	/// </summary>
	public float TimeToLive;
	protected float age;
	protected bool playing;
	private bool waiting;
	private float startTime;
	private float startDelay;
	private bool destroyWhenDone;
	private List<AnimBase> childAnims = new List<AnimBase>();
	#endregion

	protected static T Create<T>(string _name, bool _destroyWhenDone) where T : AnimBase
	{
		T anim = new GameObject(_name).AddComponent<T>();
		anim.destroyWhenDone = _destroyWhenDone;
		anim.Visible = false;
		return anim;
	}

	public bool IsPlaying
	{
		get { return playing || waiting; }
	}

	public void Play()
	{
		Play(0, destroyWhenDone);
	}

	public void Play(float _delay)
	{
		Play(_delay, destroyWhenDone);
	}

	public void Play(float _delay, bool _destroyWhenDone)
	{
		destroyWhenDone = _destroyWhenDone;
		waiting = true;
		playing = false;
		startTime = Time.time + _delay + startDelay;
	}

	public void Stop()
	{
		waiting = false;
		playing = false;
	}

	/// <summary>
	/// A delay that every play of this animation waits, on top of the one it is played with; a child
	/// animation waits it after its parent starts.
	/// </summary>
	public void SetDelay(float _delay, bool _destroyWhenDone)
	{
		startDelay = _delay;
		destroyWhenDone = _destroyWhenDone;
	}

	/// <summary>
	/// A child animation moves with this one and starts when it starts.
	/// </summary>
	public void AddChildAnim(AnimBase _child)
	{
		AddChild(_child);
		childAnims.Add(_child);
	}

	void Update()
	{
		if (waiting && Time.time >= startTime)
		{
			waiting = false;
			playing = true;
			age = 0;
			Visible = true;
			OnPlay();
			foreach (AnimBase child in childAnims)
			{
				child.Play(0, child.destroyWhenDone);
			}
		}
		if (playing)
		{
			age += Time.deltaTime;
			Step(Time.deltaTime);
			if (RunOver() && !childAnims.Exists(c => c != null && c.IsPlaying))
			{
				playing = false;
				OnEnd();
				if (destroyWhenDone)
				{
					Destroy();
				}
			}
		}
	}

	protected virtual void OnPlay()
	{
	}

	protected virtual void Step(float _deltaTime)
	{
	}

	protected virtual bool RunOver()
	{
		return TimeToLive > 0 && age >= TimeToLive;
	}

	protected virtual void OnEnd()
	{
	}

	/// <summary>
	/// Tints every renderer and text of this animation and its children.
	/// </summary>
	protected void Tint(Color _colour)
	{
		foreach (Renderer r in GetComponentsInTree<Renderer>())
		{
			r.material.color = _colour;
		}
		foreach (TextMesh t in GetComponentsInTree<TextMesh>())
		{
			t.color = _colour;
		}
	}

	/// <summary>
	/// Sets the alpha of every renderer and text of this animation and its children.
	/// </summary>
	protected void Fade(float _alpha)
	{
		foreach (Renderer r in GetComponentsInTree<Renderer>())
		{
			r.material.color = new Color(r.material.color.r, r.material.color.g, r.material.color.b, Mathf.Clamp01(_alpha));
		}
		foreach (TextMesh t in GetComponentsInTree<TextMesh>())
		{
			t.color = new Color(t.color.r, t.color.g, t.color.b, Mathf.Clamp01(_alpha));
		}
	}

	private List<T> GetComponentsInTree<T>() where T : Component
	{
		List<T> found = new List<T>();
		Collect(transform, found);
		return found;
	}

	private static void Collect<T>(Transform _transform, List<T> _found) where T : Component
	{
		T own = _transform.GetComponent<T>();
		if (own != null)
		{
			_found.Add(own);
		}
		foreach (Transform child in _transform)
		{
			Collect(child, _found);
		}
	}

	/// <summary>
	/// The value of a list of timed keys at a time: the last key reached, eased toward the next.
	/// </summary>
	protected static Color KeyedColour(List<KeyValuePair<float, Color>> _keys, float _time)
	{
		int next = _keys.FindIndex(k => k.Key > _time);
		if (next < 0)
		{
			return _keys[_keys.Count - 1].Value;
		}
		if (next == 0)
		{
			return _keys[0].Value;
		}
		KeyValuePair<float, Color> from = _keys[next - 1];
		KeyValuePair<float, Color> to = _keys[next];
		return Color.Lerp(from.Value, to.Value, (_time - from.Key) / (to.Key - from.Key));
	}
}

/// <summary>
/// Moves with a velocity that timed accelerations and impulses change, turns its children to timed
/// rotations and tints them with timed colours.
/// </summary>
public class AnimGeneral : AnimBase
{
	public Vector3 Velocity;
	private List<KeyValuePair<float, Vector3>> accelerations = new List<KeyValuePair<float, Vector3>>();
	private List<KeyValuePair<float, Vector3>> impulses = new List<KeyValuePair<float, Vector3>>();
	private List<KeyValuePair<float, Quaternion>> childRotations = new List<KeyValuePair<float, Quaternion>>();
	private List<KeyValuePair<float, Color>> colours = new List<KeyValuePair<float, Color>>();
	public float TrailWidth;
	public float TrailEndWidth;
	public float TrailTime;

	public static AnimGeneral CreateNew(bool _destroyWhenDone)
	{
		return Create<AnimGeneral>("AnimGeneral", _destroyWhenDone);
	}

	/// <summary>
	/// From the time on, the velocity changes by the acceleration each second.
	/// </summary>
	public void AddAcceleration(float _time, Vector3 _acceleration)
	{
		accelerations.Add(new KeyValuePair<float, Vector3>(_time, _acceleration));
	}

	/// <summary>
	/// At the time the velocity becomes the given one.
	/// </summary>
	public void AddImpulse(float _time, Vector3 _velocity)
	{
		impulses.Add(new KeyValuePair<float, Vector3>(_time, _velocity));
	}

	public void AddChildRotation(float _time, Quaternion _rotation)
	{
		childRotations.Add(new KeyValuePair<float, Quaternion>(_time, _rotation));
	}

	public void AddColor(Color _colour, float _time)
	{
		colours.Add(new KeyValuePair<float, Color>(_time, _colour));
	}

	public void SetTrail(float _width, float _endWidth, float _time)
	{
		TrailWidth = _width;
		TrailEndWidth = _endWidth;
		TrailTime = _time;
	}

	protected override void Step(float _deltaTime)
	{
		foreach (KeyValuePair<float, Vector3> impulse in impulses)
		{
			if (impulse.Key <= age && impulse.Key > age - _deltaTime)
			{
				Velocity = impulse.Value;
			}
		}
		int acceleration = accelerations.FindLastIndex(a => a.Key <= age);
		if (acceleration >= 0)
		{
			Velocity += accelerations[acceleration].Value * _deltaTime;
		}
		transform.localPosition += Velocity * _deltaTime;
		int rotation = childRotations.FindLastIndex(r => r.Key <= age);
		foreach (Transform child in transform)
		{
			if (rotation >= 0)
			{
				child.localRotation = childRotations[rotation].Value;
			}
		}
		if (colours.Count > 0)
		{
			Tint(KeyedColour(colours, age));
		}
	}
}

/// <summary>
/// Plays the frames of a strip of a texture at a frame rate; it is over after its last frame
/// unless it loops.
/// </summary>
public class AnimSprite : AnimBase
{
	public SpriteBase sprite;
	public float framesPerSecond;
	public int numFrames;
	public bool loop;
	public int frame;
	public bool pixelsNormalised;

	public static AnimSprite CreateNew(string _texturePath, Vector4 _frameRect, float _framesPerSecond, int _numFrames, float _width, float _height, bool _loop, bool _playNow, bool _destroyWhenDone)
	{
		AnimSprite anim = Create<AnimSprite>(_texturePath, _destroyWhenDone);
		anim.sprite = SpriteLoader.GetSpriteLoader().CreateSprite(_texturePath, _frameRect, _width, _height);
		anim.AddChild(anim.sprite);
		anim.sprite.transform.localPosition = new Vector3(-_width / 2, -_height / 2, 0);
		anim.framesPerSecond = _framesPerSecond;
		anim.numFrames = _numFrames;
		anim.loop = _loop;
		anim.Visible = false;
		if (_playNow)
		{
			anim.Play(0, _destroyWhenDone);
		}
		return anim;
	}

	public void NormaliseAllPixels()
	{
		pixelsNormalised = true;
	}

	protected override void Step(float _deltaTime)
	{
		frame = (int)(age * framesPerSecond);
		if (loop)
		{
			frame %= numFrames;
		}
		Vector4 rect = sprite.textureRect;
		float frameWidth = rect.z - rect.x;
		sprite.textureRect = new Vector4(frameWidth * Mathf.Min(frame, numFrames - 1), rect.y, frameWidth * (Mathf.Min(frame, numFrames - 1) + 1), rect.w);
	}

	protected override bool RunOver()
	{
		return !loop && frame >= numFrames;
	}
}

/// <summary>
/// Fades its children from one alpha to another over a time.
/// </summary>
public class AnimColor : AnimBase
{
	public float fromAlpha;
	public float toAlpha;
	public float duration;
	public bool loop;

	public static AnimColor CreateNew(float _fromAlpha, float _toAlpha, float _duration, bool _loop, bool _playNow, bool _destroyWhenDone)
	{
		AnimColor anim = Create<AnimColor>("AnimColor", _destroyWhenDone);
		anim.fromAlpha = _fromAlpha;
		anim.toAlpha = _toAlpha;
		anim.duration = _duration;
		anim.loop = _loop;
		if (_playNow)
		{
			anim.Play(0, _destroyWhenDone);
		}
		return anim;
	}

	protected override void Step(float _deltaTime)
	{
		float t = duration > 0 ? age / duration : 1;
		Fade(fromAlpha + (toAlpha - fromAlpha) * (loop ? t % 1 : Mathf.Clamp01(t)));
	}

	protected override bool RunOver()
	{
		return !loop && age >= duration;
	}
}

/// <summary>
/// Plays a named transform clip. No clip is shipped, so the clip is blank: it moves nothing and is
/// over at once, and the animation lasts while its child animations play.
/// </summary>
public class AnimTransform : AnimBase
{
	public string clip;
	public bool loop;

	public static AnimTransform CreateNew(string _clip, bool _loop, bool _playNow, bool _destroyWhenDone)
	{
		AnimTransform anim = Create<AnimTransform>(_clip, _destroyWhenDone);
		anim.clip = _clip;
		anim.loop = _loop;
		if (_playNow)
		{
			anim.Play(0, _destroyWhenDone);
		}
		return anim;
	}

	protected override bool RunOver()
	{
		return !loop;
	}
}

/// <summary>
/// A particle emitter. Nothing is drawn here: it keeps its settings and its place, and runs for as
/// long as its particles would live: a one-shot burst for the particles' longest life, a stream for
/// its duration and that life.
/// </summary>
public class AnimParticles : AnimBase
{
	#region Settings
	public string texturePath;
	public float minSize;
	public float maxSize;
	public float sizeGrow;
	public float minEnergy;
	public float maxEnergy;
	public float damping;
	public int minEmission;
	public int maxEmission;
	public Color[] colours;
	public bool randomColour;
	public Vector3 velocity;
	public Vector3 randomVelocity;
	public Vector3 force;
	public Vector3 randomForce;
	public bool localSpace;
	public bool randomRotation;
	public float angularVelocity;
	public float randomAngularVelocity;
	public ParticleShaderEnum shader;
	public bool autoDestruct;
	public bool oneShot;
	public float duration;
	public bool EmitFromCenter;
	public bool SimulateInWorldSpace;
	#endregion

	public static AnimParticles CreateNew(string _texturePath, float _minSize, float _maxSize, float _sizeGrow, float _minEnergy, float _maxEnergy, float _damping, int _minEmission, int _maxEmission, Color[] _colours, bool _randomColour, Vector3 _velocity, Vector3 _randomVelocity, Vector3 _force, Vector3 _randomForce, bool _localSpace, ParticleShaderEnum _shader, bool _autoDestruct, float _duration)
	{
		return CreateNew(_texturePath, _minSize, _maxSize, _sizeGrow, _minEnergy, _maxEnergy, _damping, _minEmission, _maxEmission, _colours, _randomColour, _velocity, _randomVelocity, _force, _randomForce, _localSpace, false, 0, 0, _shader, _autoDestruct, _duration);
	}

	public static AnimParticles CreateNew(string _texturePath, float _minSize, float _maxSize, float _sizeGrow, float _minEnergy, float _maxEnergy, float _damping, int _minEmission, int _maxEmission, Color[] _colours, bool _randomColour, Vector3 _velocity, Vector3 _randomVelocity, Vector3 _force, Vector3 _randomForce, bool _localSpace, bool _randomRotation, float _angularVelocity, float _randomAngularVelocity, ParticleShaderEnum _shader, bool _autoDestruct, float _duration)
	{
		AnimParticles particles = Create<AnimParticles>(_texturePath, _autoDestruct);
		particles.texturePath = _texturePath;
		particles.minSize = _minSize;
		particles.maxSize = _maxSize;
		particles.sizeGrow = _sizeGrow;
		particles.minEnergy = _minEnergy;
		particles.maxEnergy = _maxEnergy;
		particles.damping = _damping;
		particles.minEmission = _minEmission;
		particles.maxEmission = _maxEmission;
		particles.colours = _colours;
		particles.randomColour = _randomColour;
		particles.velocity = _velocity;
		particles.randomVelocity = _randomVelocity;
		particles.force = _force;
		particles.randomForce = _randomForce;
		particles.localSpace = _localSpace;
		particles.randomRotation = _randomRotation;
		particles.angularVelocity = _angularVelocity;
		particles.randomAngularVelocity = _randomAngularVelocity;
		particles.shader = _shader;
		particles.autoDestruct = _autoDestruct;
		particles.duration = _duration;
		particles.TimeToLive = _duration + _maxEnergy;
		return particles;
	}

	public static AnimParticles CreateNewOneShot(string _texturePath, float _minSize, float _maxSize, float _sizeGrow, float _minEnergy, float _maxEnergy, float _damping, int _emission, Color[] _colours, bool _randomColour, Vector3 _velocity, Vector3 _randomVelocity, Vector3 _force, Vector3 _randomForce, bool _localSpace, ParticleShaderEnum _shader, bool _autoDestruct)
	{
		return CreateNewOneShot(_texturePath, _minSize, _maxSize, _sizeGrow, _minEnergy, _maxEnergy, _damping, _emission, _colours, _randomColour, _velocity, _randomVelocity, _force, _randomForce, _localSpace, false, 0, 0, _shader, _autoDestruct);
	}

	public static AnimParticles CreateNewOneShot(string _texturePath, float _minSize, float _maxSize, float _sizeGrow, float _minEnergy, float _maxEnergy, float _damping, int _emission, Color[] _colours, bool _randomColour, Vector3 _velocity, Vector3 _randomVelocity, Vector3 _force, Vector3 _randomForce, bool _localSpace, bool _randomRotation, float _angularVelocity, float _randomAngularVelocity, ParticleShaderEnum _shader, bool _autoDestruct)
	{
		AnimParticles particles = CreateNew(_texturePath, _minSize, _maxSize, _sizeGrow, _minEnergy, _maxEnergy, _damping, _emission, _emission, _colours, _randomColour, _velocity, _randomVelocity, _force, _randomForce, _localSpace, _randomRotation, _angularVelocity, _randomAngularVelocity, _shader, _autoDestruct, 0);
		particles.oneShot = true;
		return particles;
	}

	protected override void OnEnd()
	{
		if (autoDestruct)
		{
			Destroy();
		}
	}
}

/// <summary>
/// A piece of gore: it flies over the level with its shadow, hops under gravity and bounces until
/// its bounces are spent.
/// </summary>
public class AnimGib : AnimBase
{
	public Vector3 velocity;
	public Vector3 gravity;
	public float hopSpeed;
	public float height;
	public SpriteBase sprite;
	public SpriteBase shadow;
	public GridLevel level;
	public int MaxBounces = 2;
	public float Restitution = 0.5f;
	public int bounces;
	public bool hasBlood = true;
	public bool isCorrosive;
	public bool isPlant;

	public static AnimGib CreateNew(Vector3 _velocity, Vector3 _gravity, float _hopSpeed, SpriteBase _sprite, SpriteBase _shadow, GridLevel _level)
	{
		AnimGib gib = Create<AnimGib>("AnimGib", true);
		gib.velocity = _velocity;
		gib.gravity = _gravity;
		gib.hopSpeed = _hopSpeed;
		gib.sprite = _sprite;
		gib.shadow = _shadow;
		gib.level = _level;
		gib.AddChild(_shadow);
		gib.AddChild(_sprite);
		gib.Visible = false;
		return gib;
	}

	protected override void Step(float _deltaTime)
	{
		if (bounces > MaxBounces)
		{
			return;
		}
		transform.localPosition += velocity * _deltaTime;
		height += hopSpeed * _deltaTime;
		hopSpeed -= gravity.magnitude * _deltaTime;
		if (height < 0)
		{
			height = 0;
			hopSpeed = -hopSpeed * Restitution;
			velocity *= Restitution;
			bounces++;
		}
		sprite.transform.localPosition = new Vector3(0, height, -0.01f);
	}
}

/// <summary>
/// Flies from where it starts toward an interface anchor: it steers at the anchor (shifted by the
/// destination noise), slows by its friction, and fires its end animations when it gets within
/// the snap distance.
/// </summary>
public class AnimVelocityTrail : AnimBase
{
	public Vector3 velocity;
	public float acceleration;
	public float maxSpeed;
	public float minSpeed;
	public InterfaceAnchor target;
	public float trailWidth;
	public float trailEndWidth;
	public float trailTime;
	public Color trailColour;
	public float snapDistance;
	public float Friction;
	public Vector3 DestinationNoise;
	public float perpNoiseTime;
	public float perpNoiseTimer;
	public float perpNoiseMin;
	public float perpNoiseMax;
	public bool arrived;
	private List<KeyValuePair<float, Color>> colourFades = new List<KeyValuePair<float, Color>>();
	private List<AnimBase> endFiringAnims = new List<AnimBase>();

	public static AnimVelocityTrail CreateNew(Vector3 _start, Vector3 _velocity, float _acceleration, float _maxSpeed, float _minSpeed, InterfaceAnchor _target, DDGameObject _sprite, float _trailWidth, float _trailEndWidth, float _trailTime, Color _trailColour)
	{
		AnimVelocityTrail trail = Create<AnimVelocityTrail>("AnimVelocityTrail", true);
		trail.transform.position = _start;
		trail.velocity = _velocity;
		trail.acceleration = _acceleration;
		trail.maxSpeed = _maxSpeed;
		trail.minSpeed = _minSpeed;
		trail.target = _target;
		trail.trailWidth = _trailWidth;
		trail.trailEndWidth = _trailEndWidth;
		trail.trailTime = _trailTime;
		trail.trailColour = _trailColour;
		trail.AddChild(_sprite);
		trail.Visible = false;
		return trail;
	}

	public void AddColorFade(Color _colour, float _time)
	{
		colourFades.Add(new KeyValuePair<float, Color>(_time, _colour));
	}

	/// <summary>
	/// Played where the trail arrives.
	/// </summary>
	public void AddEndFiringAnim(AnimBase _anim)
	{
		endFiringAnims.Add(_anim);
	}

	protected override void Step(float _deltaTime)
	{
		if (colourFades.Count > 0)
		{
			trailColour = KeyedColour(colourFades, age);
		}
		Vector3 toTarget = target.CenterPointWorld + DestinationNoise - transform.position;
		toTarget.z = 0;
		if (!arrived && toTarget.magnitude <= snapDistance)
		{
			arrived = true;
			foreach (AnimBase anim in endFiringAnims)
			{
				anim.transform.position = transform.position;
				anim.Play();
			}
			TimeToLive = age;
			return;
		}
		velocity += toTarget.normalized * acceleration * _deltaTime;
		velocity -= velocity * Mathf.Min(1, Friction * _deltaTime);
		float speed = Mathf.Clamp(velocity.magnitude, minSpeed, maxSpeed);
		velocity = velocity.normalized * speed;
		transform.position += velocity * _deltaTime;
	}
}

/// <summary>
/// Keeps the animations of a scene that has no gameplay interface.
/// </summary>
public class AnimationManager : MonoBehaviour
{
}
