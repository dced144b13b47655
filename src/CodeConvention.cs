using UnityEngine;

/// <summary>
/// Abstract base class; Awake caches SCTaleManager.Instance in manager.
/// </summary>
public abstract class CodeConvention : EventDispatcher {
	// CONSTANTS
	public const string SUCCESS = "success";
	public const string FAILURE = "failure";

	// VARIABLES PRIVADAS RUNTIME
	[SerializeField] 
	private GameObject bgTarget;

	protected SCTaleManager manager;

	protected GameObject closeButton;
	protected GameObject popup;

	/*
		Aquesta funció és per comprovar l'estat del click, on ha clicat, etc..
	*/
	abstract protected void InteractiveControl( Ray ray );

	/// <summary>
	/// A subclass that declares its own Awake must call base.Awake, or manager stays null.
	/// </summary>
	protected void Awake()
	{
		manager = SCTaleManager.Instance;
	}


	// PUBLIC METHODS
	public void TestPublicMethod(){
	}
	public void Init(int idEngine=0, string phrase="") 
	{
	}

	// Hide confirm
	abstract protected void Hide();
	
	// PRIVATE METHODS
	private void TestPrivateMethod(){
	}

	public GameObject BgTarget
	{
		get { return bgTarget; }
	}
}
