/*
 * Builds a textured quad panel at runtime and uses it to show a random right or wrong feedback
 * message. Start sizes the mesh from mBg, adds rendering and collider components, and attaches a
 * particle effect whose emitters it collects. Show picks a message, sets its text and voice clip,
 * and tweens the panel by mMove. iTween then calls back by method name. On success, particles play
 * before hiding; on failure, Hide runs after mShowingTime. Hide tweens by mMove again and resets
 * to mInitPos.
 */
using UnityEngine;

public class PannelMessage : MonoBehaviour {

    // Const valus
    private static readonly int WORLD_PIXELS_PER_UNIT = 100; // Number of pixels per unit unity
	
    [SerializeField]
	private Texture mBg;
	[SerializeField]
	private FeedbackItem[] mRightMessages;
	[SerializeField]
	private FeedbackItem[] mWrongMessages;
	[SerializeField]
	private Vector3 mInitPos;
	[SerializeField]
	private Vector3 mMove;
    [SerializeField]
    private Vector3 mLocalScale;
    [SerializeField]
	private float mSpeed;
	[SerializeField]
	private float mShowingTime;
	[SerializeField]
	private AudioClip mSoundIn;
	[SerializeField]
	private AudioClip mSoundOut;
	[SerializeField]
	private AudioSource mMessageSound;
	[SerializeField]
	private TextMesh mMessageText;
	[SerializeField]
	private Vector3 mParticlePositions;
	[SerializeField]
	private Transform mParticleEffect;
	[SerializeField]
	private AudioClip mSoundParticle;

	/// <summary>
	/// Holds the effect's root emitter plus one per direct child; ParticleEffect toggles every
	/// entry together.
	/// </summary>
	private System.Collections.Generic.List<ParticleEmitter> mParticleEmitters = new System.Collections.Generic.List<ParticleEmitter>();
	
	// Initialitation
	void Start () {
		// Set the panel in the initial position
		SetToInitPos ();

        // Create a Quad for showing the panel
        float w = mBg.width / 2f / WORLD_PIXELS_PER_UNIT;
        // Half-extents in world units; a 400x200 texture gives w=2 and h=1, so the quad spans 4x2
        // units centred on the object.
        float h = mBg.height / 2f / WORLD_PIXELS_PER_UNIT;

		// Define Vertices for the Mesh
        Mesh mesh = new Mesh();
        // Corners are top-right, bottom-right, top-left, bottom-left; the UVs below map the same
        // corners, and triangles 0,1,2 and 2,1,3 cover the whole quad.
        mesh.vertices = new Vector3[] {new Vector3(w, h, 0),
                                    new Vector3(w,-h, 0),
                                    new Vector3 (-w, h, 0),
                                    new Vector3 (-w, -h, 0)};

		// Define UVs
        mesh.uv = new Vector2[] {new Vector2 (1, 1),
                              new Vector2 (1, 0),
                              new Vector2 (0, 1),
                              new Vector2 (0, 0)};

		// Define triangles
        mesh.triangles = new int[] { 0, 1, 2, 2, 1, 3};

		// Other
        mesh.RecalculateNormals();

        this.gameObject.AddComponent<MeshRenderer>();
        this.gameObject.AddComponent<MeshFilter>().mesh = mesh;
        this.gameObject.renderer.material.shader = Shader.Find("Particles/Alpha Blended");
        this.gameObject.renderer.material.mainTexture = mBg;
        // A zero mLocalScale left in the inspector counts as unset and falls back to one.
        this.gameObject.transform.localScale = (mLocalScale!=Vector3.zero)? mLocalScale : Vector3.one;
		
		this.gameObject.AddComponent<BoxCollider>();
		this.gameObject.AddComponent<Uni2DSprite>();
		this.gameObject.AddComponent<SCFade>();
		
		VisibilityItems.ShowFade(this.gameObject, 0, 0);

		// Create the particle emitters
		GameObject effect = (Instantiate(mParticleEffect) as Transform).gameObject;
		effect.transform.parent = gameObject.transform;
		effect.transform.localPosition = mParticlePositions;

		// Add the particles emitter to the list
		mParticleEmitters.Add(effect.GetComponent<ParticleEmitter>());

		// Only direct children are visited; the root emitter added above keeps its own emit
		// setting.
		foreach (Transform t in effect.transform) {
			ParticleEmitter pe = t.gameObject.GetComponent<ParticleEmitter>();	
			// Add the particles emitter to the list
			mParticleEmitters.Add(pe);
			// Set emit to false
			pe.emit = false;
		}

	

	}
	
	// Update is called once per frame
	void Update () {

	}

    /// <summary>
    /// Replaces the inspector arrays; both must be non-empty before Show, which indexes them with a
    /// random index.
    /// </summary>
    public void Init(FeedbackItem[] right, FeedbackItem[] wrong)
    {
        mRightMessages = right;
        mWrongMessages = wrong;
    }

    private void SetToInitPos()
    {
		gameObject.transform.position = mInitPos;
    }

	public void Show(bool success = true) {
      
        int index = 0;
		string key = string.Empty;

        // Lets select a random message for the answer
        if (success) {
			// The integer Random.Range excludes its maximum, so the index is always within the
			// array.
			index = Random.Range(0, mRightMessages.Length);	
			mMessageText.text = mRightMessages[index].Text;
			mMessageSound.clip =  mRightMessages[index].Audio;
			// MoveAdd offsets the position by mMove; the completion callback is found by name, so
			// renaming ShowSuccessCompleted silently breaks it.
			iTween.MoveAdd(this.gameObject, iTween.Hash("x", mMove.x, "y", mMove.y, "z", mMove.z,"speed",mSpeed,"easetype", iTween.EaseType.easeOutBack,"oncompletetarget",this.gameObject, "oncomplete", "ShowSuccessCompleted"));
		}
		else {
			index = Random.Range(0, mWrongMessages.Length);	
			mMessageText.text = mWrongMessages[index].Text;
			mMessageSound.clip =  mWrongMessages[index].Audio;
			iTween.MoveAdd(this.gameObject, iTween.Hash("x", mMove.x, "y", mMove.y, "z", mMove.z,"speed",mSpeed,"easetype", iTween.EaseType.easeOutBack,"oncompletetarget",this.gameObject, "oncomplete", "ShowFailCompleted"));
		}

        // Plays at the world origin right away, while the tween is still running.
        AudioSource.PlayClipAtPoint(mSoundIn, Vector3.zero);    // Sound in
    }
	
	/// <summary>
	/// Starts the particles and the message voice once the panel has arrived; turning the emitters
	/// off later is what leads to Hide.
	/// </summary>
	private void ShowSuccessCompleted() {
		AudioSource.PlayClipAtPoint(mSoundParticle, Vector3.zero);
		ParticleEffect(true);
        this.Invoke("ParticleEffect", false, mShowingTime);
		mMessageSound.Play();
	}

    private void ShowFailCompleted()
    {
        // The failure path skips the particles and hides directly after the showing time.
        this.Invoke("Hide", mShowingTime);

        mMessageSound.Play();
    }
	
	public void Hide() {
			AudioSource.PlayClipAtPoint(mSoundOut, Vector3.zero);
			// Moves by the same mMove offset again rather than back; SetToInitPos then snaps the
			// panel to mInitPos so the next Show starts from there.
			iTween.MoveAdd(this.gameObject, iTween.Hash("x", mMove.x, "y", mMove.y, "z", mMove.z,"speed",mSpeed,"easetype", iTween.EaseType.easeInBack,"oncompletetarget",this.gameObject,"oncomplete", "SetToInitPos"));
	}
	
	public void ParticleEffect(bool emit) {
		foreach (ParticleEmitter pe in mParticleEmitters) {
			pe.emit = emit;		
		}
		
		// If we disable the particle we hide too
		if (!emit) {
			// Waits half a second after the emitters stop before the panel slides away.
			Invoke("Hide",0.5f);
		}
	}

}
