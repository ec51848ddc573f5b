/*
 * Marks a parking space and judges whether a car in its trigger lies fully inside and faces the
 * right way. Awake projects four of its own mesh vertices onto the XZ plane as the outline, and
 * OnTriggerStay tests the same four vertex indices of the entering mesh against it, reporting the
 * outcome to the car's RHS_CarControl. parkCar holds the car judged inside, and Update tints every
 * child renderer from it and isCorrectDir each frame.
 */
using UnityEngine;

public class RHS_ParkSpaceProcess : MonoBehaviour
{
	public bool parkActive = true;
	
	/// <summary>
	/// Vertex indices of the four outline corners, used on this mesh and on the car's, so both
	/// meshes need more than 20 vertices; Index3 is left at 0.
	/// </summary>
	private int Index1 = 7;
	private int Index2 = 13;
	private int Index3;
	private int Index4 = 20;
	
	private bool needDir = true;

	private Vector3[] slefVertices;
	private Vector3[] otherVertices;
	
	private Vector2[] posArray = new Vector2[4];
	
	private GameObject parkCar;
	
	private Component[] renders;
	
	private bool isCorrectDir;

	void Awake()
	{
		Mesh mesh = GetComponent<MeshFilter>().mesh;
		slefVertices = mesh.vertices;
		Vector3 pos1 = transform.TransformPoint( slefVertices[Index1] );
		Vector3 pos2 = transform.TransformPoint( slefVertices[Index2] );
		Vector3 pos3 = transform.TransformPoint( slefVertices[Index3] );
		Vector3 pos4 = transform.TransformPoint( slefVertices[Index4] );
		posArray[0] = new Vector2( pos1.x, pos1.z );
		posArray[1] = new Vector2( pos2.x, pos2.z );
		posArray[2] = new Vector2( pos3.x, pos3.z );
		posArray[3] = new Vector2( pos4.x, pos4.z );
		
		renders = GetComponentsInChildren<Renderer>();
		// An inactive space hides its renderers once, and the trigger handlers and Update then
		// return early.
		if( !parkActive )
		{
			foreach( Renderer render in renders )
			{
				render.enabled = false;
			}
		}
	}

	void Update()
	{
		if( !parkActive )
		{
			return;
		}
		
		if( parkCar != null )
		{
			if( isCorrectDir )
			{
				foreach( Renderer render in renders )
				{
					render.material.color = Color.red;
				}
			}
			else
			{
				foreach( Renderer render in renders )
				{
					render.material.color = Color.yellow;
				}
			}
		}
		else
		{
			foreach( Renderer render in renders )
			{
				render.material.color = Color.green;
			}
		}
	}
	
	void OnTriggerEnter( Collider other )
	{
		if( !parkActive )
		{
			return;
		}
		
		if( isBlockObject( other.gameObject ) )
		{
			return;
		}
		
		Mesh mesh = other.GetComponent<MeshFilter>().mesh;
		// Shared by every entering object, so OnTriggerStay reads the mesh of whichever one
		// entered last.
		otherVertices = mesh.vertices;
		
		if( parkCar == null )
		{
			RHS_ParkingProcess.UpCamera();
		}
	}

	void OnTriggerStay( Collider other )
	{
		if( !parkActive )
		{
			return;
		}
		
		if( isBlockObject( other.gameObject ) )
		{
			return;
		}
		
		// A space holds one car: other objects are ignored while one is held, and a held car that
		// reports isParkOk is no longer judged again.
		if( parkCar != null && parkCar != other.gameObject )
		{
			return;
		}
		
		if( ( parkCar != null ) && ( parkCar.GetComponent<RHS_CarControl>().isParkOk() ) )
		{
			return;
		}
		
		if( parkCar == null )
		{
			RHS_ParkingProcess.UpCamera();
		}

		Vector3 otherRight = other.gameObject.transform.right;
		Vector3 mainForward = transform.forward;
		// Correct direction means the car's right axis lies within 90 degrees of the space's
		// forward axis.
		float angle = Vector3.Angle( otherRight, mainForward );
		if( angle < 90.0f )
		{
			isCorrectDir = true;
		}
		else
		{
			isCorrectDir = false;
		}

		Vector3 otherVert1 = other.transform.TransformPoint( otherVertices[Index1] );
		Vector3 otherVert2 = other.transform.TransformPoint( otherVertices[Index2] );
		Vector3 otherVert3 = other.transform.TransformPoint( otherVertices[Index3] );
		Vector3 otherVert4 = other.transform.TransformPoint( otherVertices[Index4] );
		Vector2 pos1 = new Vector2( otherVert1.x, otherVert1.z );
		Vector2 pos2 = new Vector2( otherVert2.x, otherVert2.z );
		Vector2 pos3 = new Vector2( otherVert3.x, otherVert3.z );
		Vector2 pos4 = new Vector2( otherVert4.x, otherVert4.z );

		// All four corners must yield 1 from isPointInPolygon; a car that only partly overlaps is
		// released and has its flags cleared.
		if( ( RHS_GlobalCollision.isPointInPolygon( posArray, pos1 ) == 1 ) &&
			( RHS_GlobalCollision.isPointInPolygon( posArray, pos2 ) == 1 ) &&
			( RHS_GlobalCollision.isPointInPolygon( posArray, pos3 ) == 1 ) &&
			( RHS_GlobalCollision.isPointInPolygon( posArray, pos4 ) == 1 ) )
		{
			// With needDir set, a wrongly facing car still becomes parkCar, which turns the space
			// yellow, and is flagged with a park error.
			if( needDir )
			{
				if( isCorrectDir )
				{
					parkCar = other.gameObject;
					other.GetComponent<RHS_CarControl>().setParkError( false );
					other.GetComponent<RHS_CarControl>().setReadyToPark( true, angle );
				}
				else
				{
					parkCar = other.gameObject;
					other.GetComponent<RHS_CarControl>().setParkError( true );
					other.GetComponent<RHS_CarControl>().setReadyToPark( false, angle );
				}
			}
			else
			{
				parkCar = other.gameObject;
				other.GetComponent<RHS_CarControl>().setReadyToPark( true, angle );
			}
		}
		else
		{
			parkCar = null;
			isCorrectDir = false;
			other.GetComponent<RHS_CarControl>().setParkError( false );
	 		other.GetComponent<RHS_CarControl>().setReadyToPark( false, angle );
		}
	}

	void OnTriggerExit( Collider other )
	{
		if( !parkActive )
		{
			return;
		}
		
		if( isBlockObject( other.gameObject ) )
		{
			return;
		}
		
		// The camera goes down only when no car is held here.
		if( parkCar == null )
		{
			RHS_ParkingProcess.DownCamera();
		}
	}

	bool isBlockObject( GameObject obj )
	{
		// IndexOf returning 0 means the name starts with "Block".
		if( obj.name.IndexOf( "Block" ) == 0 )
		{
			return true;
		}
		
		return false;
	}
}
