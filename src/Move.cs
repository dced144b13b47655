using UnityEngine;

public class Move : MonoBehaviour {

public float curveSpeed=5f;                //speed of the fish on the curve
public float moveSpeed=1f;				   //move speed on the x axis
public bool moveToTheRight = true;		   //is the proyectile moving right
public float amplitude = 1f;               //amplitude of the curve
public float omega = 0.01f;				   //omega of the curve
private float fTime;				       //time the object has been living
public float angle;						   //angle that increases the y axis movement
private float index;						//index x of the proyectile

 	/// <summary>
 	/// These clamps run once here, so values changed later are not re-clamped.
 	/// </summary>
 	void Start () {


		//automatic checking of the variable limits
			if (omega<0.01f){
				omega=0.01f;
			}else if(omega >10) {
				omega=10;
			}
			if (angle >90){
				angle=90;
			}else if(angle<-90){
				angle=-90;
			}

	}
	 
 	void Update () {

		 movementFunctionOne();
	}


void movementFunctionOne(){
	 
	fTime+=Time.deltaTime*curveSpeed;
	Vector3 curve = new Vector3(   Mathf.Sin(fTime),	//movement on the x axis
								   -Mathf.Sin(fTime*2f)+amplitude*Mathf.Sin(omega*fTime),		//movement on the y axis
									0 );		//movement on the z axis
	
	// Steady drift added to the wave: with angle 30 and moveSpeed 1, y drifts 0.5 units per
	// second.
	Vector3 drift = new Vector3 ( moveSpeed*(moveToTheRight?1:-1),		
										moveSpeed*Mathf.Sin(angle*Mathf.PI/180),0);
	
	transform.position=transform.position+(curve+drift)*Time.deltaTime;
										

}

/// <summary>
/// Any trigger contact destroys this object, whatever the other collider is.
/// </summary>
void OnTriggerEnter(Collider other){
	Destroy(this.gameObject); 
}
	
}
