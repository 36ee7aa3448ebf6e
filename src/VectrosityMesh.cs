using UnityEngine;
using System;
using Vectrosity;

/*
 * Scripts for
 * displaying Vectors/Scalable lines
 * to visualize 3d mesh model. 
 * 
 * Use eg. to visualize continents on map, for "attention wanted" effects, or game object borders
 * 
 * For using script:
 * 1) Create empty game object, position to object where lines should be drawn.
 * 2) Add this script to object.
 * 3) Set mesh into "mesh" (MeshFilter) slot, from resources, from eg. actual continent mesh.
 * 4) Run game, OR hit "prepareLines" from VectrosityMesh-script example.
 * 
 *
 * Physically needs "Vectrosity" second- (or third-) party library.
 * 
 */

public class VectrosityMesh : MonoBehaviour
{
	private const string mainCameraName = "2D Camera";
	
	private const string defaultMaterialPath = "Temp/Default_Vectrosity_mat"; 
	// NOT /Resources !!! | We need set RGB to 255,255,255 for Vectrosity) |, Mobile/Particles/Additive
	// Alpha needs to be set 1+ to be visible always, even when obscured from Camera
	private const string defaultTransparentTexture = "Temp/Default_TransparentTexture"; // From /NGUI/Textures/BTN_OK

	// From VectrosityMesh-demo prefab instance
	public VectorLine line;
	public Transform target;
	public Mesh mesh;
	public Vector3[] lines;
	private Color[] colors;
	public Material lineMaterial;
	public Transform transformObject;
	public float width = 3f;
	
	private Quaternion newRotation; // For VectorLine displacing method
	private Vector3 newPosition = Vector3.zero;	// For VectorLine displacing method
	
	// To be displaces on Update / LateUpdate, if mesh object is displayed, too? Usually not needed.
	public bool displaceOnUpdate = false;
	public bool displaceOnLateUpdate = false;
	
	// Mesh objects line name, (holder) transform name
	private string objectName;	
	
	public LineType lineType;
	public bool useDraw3D = true;	// From very first demo example, for norm under example, point example, spline example, ...
	public string layerName = string.Empty;
	public Joins joinsType = Joins.Weld;
	
	bool receiveShadows;
	bool castShadows;	

	void Awake()
	{
	}

	public void PrepareLines( Vector3[] _lines = null, Color[] _colors = null )
	{ // (Re)Fresh Vectrosity line array to mesh object coordinates ^ constant z+-scale
		// colors are left null by default, or if array size mis-matches lines array

	    if (_lines == null) 
			if (this.lines != null) _lines = this.lines; else return;
        
		if (_lines.Length % 2 != 0)
		{
			Vector3[] fixedLines = new Vector3[_lines.Length + 1];
			
			for (int cntr = 0; cntr < _lines.Length; cntr++)
				fixedLines[cntr] = _lines[cntr];
			
			fixedLines[fixedLines.Length - 1] = _lines[0];
			_lines = fixedLines;
		}
		else
		{ // Reseems to be odd/wrongly welded going into void Prepare
			Vector3[] fixedLines = new Vector3[_lines.Length + 2];
			
			for (int cntr = 0; cntr < _lines.Length; cntr++)
				fixedLines[cntr] = _lines[cntr];
		
			fixedLines[fixedLines.Length - 2] = fixedLines[fixedLines.Length - 3]; // Backup addition
			fixedLines[fixedLines.Length - 1] = _lines[0];
			
			_lines = fixedLines;			
		}
		
		if (_lines != null) this.lines = _lines;

		if (lineMaterial == null) 
			lineMaterial = Resources.Load( defaultMaterialPath ) as Material;
		
		if (target == null) target = transform;
		if (transformObject == null) transformObject = transform;
		
		
		
		if ( _colors == null )
		{
			if (lineType == LineType.Continuous)
				_colors = new Color[_lines.Length-1]; // NOT +1 
			else // COLORS COUNT SHOULD BE HALF _lines.Length since 2 coordinates per VectorLINE/segment!
				_colors = new Color[_lines.Length / 2]; // NOT +1 

			for (int cntr = 0; cntr < _colors.Length ; cntr++)
				 _colors[cntr] = Color.white;
		}

		this.colors = _colors;
		
		if ( objectName == null || objectName == string.Empty ) objectName = objectName + "_VectorLines";
 
		line = new VectorLine(
				objectName, 
				lines, // points to connect with lines
				colors, // color per specific point
				lineMaterial, // material
				width, // width
				lineType, // type: Continuous, 
				joinsType); // Weld
		
		line.maxWeldDistance = 50f; 
		
		Prepare();	
	}

	public void PrepareMesh( Mesh _mesh = null)
	{ 
		if (_mesh != null) this.mesh = _mesh;
		if (mesh == null) return;
		
		if (lineMaterial == null) 
			lineMaterial = Resources.Load( defaultMaterialPath ) as Material;
		
		if (target == null) target = transform; // For VectorObjects holder name (and parenting)
		
		// -> on object "gfx", see VectrosityMesh
		if (transformObject == null) transformObject = transform; // For mesh object (usually "gfx" holder GameObject) displaced
		
		if ( objectName == null || objectName == string.Empty ) objectName = objectName + "_VectorMesh";
		
		line = new VectorLine( 
			objectName, 
			new Vector3[2], // points to connect with lines // Init length: 2 = small
			lineMaterial, // material
			width, // width
			this.lineType, // Continuous, 
			this.joinsType );
		
		line.MakeWireframe(mesh);
	}

	public VectorLine PrepareEndCap3d
	(
		string _objectName, 
		Vector3[] splinePoints,
		EndCap _endCap,
		Material _lineMaterial,
		float _offset,
		Texture2D _frontTex = null, 
		Texture2D _backTex = null,
		Vector3[] _segments = null,
		float _width = 1f,
		LineType _lineType = LineType.Continuous,
		Joins _joins = Joins.Weld,
		GameObject _parent = null
	)
	{ // Prepare in basic example -> SetEndCap -> EndCap.Front
	  // Modality is instance based due to occassional usage of mutiple lines simutaneously, for example Route and Guard lines in game logic one on game board
		lineMaterial = _lineMaterial; 
		objectName = _objectName;
		width = _width;
	
		if (target == null) target = transform; // For VectorObjects holder name (and parenting)
		if (_parent != null) target = _parent.transform;
		if (transformObject == null) transformObject = transform; // For mesh object (usually "gfx" holder GameObject) displaced
		
		if (_frontTex == null) _frontTex = Resources.Load( defaultTransparentTexture ) as Texture2D;
		if (_backTex == null) 
		{
			_endCap = EndCap.Front;
			VectorLine.SetEndCap( objectName, _endCap, lineMaterial, _offset, _frontTex );
		}
		else
		{
			VectorLine.SetEndCap( objectName, _endCap, lineMaterial, _offset, _frontTex, _backTex );
		}
		
		// Created object is center of attention
		line = new VectorLine(
			_objectName, // name
			_segments, // points to connect with lines
			lineMaterial, // material
			width, // width
			_lineType, // type: Continuous, 
			_joins // Weld
		);
		
		// Set and draw a Vectrosity line to whole route, getting coordinates from our routeLine route
		line.MakeSpline(splinePoints);

		// http://forum.unity3d.com/threads/vectrosity-create-a-single-dashed-line-on-the-ground.233039/
		Prepare();		
		
		return line; // For updates
	}

	public bool RefreshLines( int _width)
	{ // Line object is center of attention for lines updates, NOT prepared Mesh object

		if (line != null && line.vectorObject != null)
		if (line.lineWidth != _width)
		{
			setWidth( _width );
			line.Draw3D();
			return true;
		} else return false;
		else return false;
	}
	
	public void RefreshEndCap3d(Vector3[] splinePoints, bool _collider, int _width)
	{ // Line object is center of attention for lines updates, NOT prepared Mesh object
		
		if (line == null) return; // Return before setting objectName etc...
		if (splinePoints.Length < 2) return;
		
		setEndCap3dWidth( _width); // 90
		
		line.endCap = objectName; // Needed for SetEndCap
		
		line.continuousTexture = true;
		line.collider = _collider;
		line.MakeSpline( splinePoints );
		
		// http://forum.unity3d.com/threads/vectrosity-create-a-single-dashed-line-on-the-ground.233039/
		
		line.Draw3D();
	}
	
	public void setEndCap3dWidth( int _width )
	{
		if (line == null) return; // Return before setting objectName etc...
		
		width = _width;
		line.lineWidth = this.width;
	}

	public void Prepare()
	{ // Shared between mesh and SetEndCap, no effect as such on SplineWay3D
		
		VectorLine.SetCamera3D(GameObject.Find(mainCameraName).GetComponent<Camera>());
		VectorManager.useDraw3D = useDraw3D; // 3D inactive needed to be nulled for NGUI _light_ effects to be visible, special case
        
		if (line.vectorObject != null)
		{
			line.vectorObject.GetComponent<Renderer>().receiveShadows = this.receiveShadows;
			line.vectorObject.GetComponent<Renderer>().shadowCastingMode = this.castShadows ? UnityEngine.Rendering.ShadowCastingMode.On : UnityEngine.Rendering.ShadowCastingMode.Off;
			
			// Crucial parenting
			line.vectorObject.transform.parent = this.target;
			
			line.vectorObject.transform.localScale = Vector3.one;
			if (layerName != string.Empty)
			{
				line.vectorObject.layer = LayerMask.NameToLayer(layerName);
				VectorLine.vectorLayer3D =  line.vectorObject.layer;
			}
		}

		line.drawTransform = target;

		line.Draw3D();
		
		if (this.displaceOnUpdate || this.displaceOnLateUpdate) this.Displace(true);
	}

	void Update ()
	{
		if (mesh == null)  { 
				#if UNITY_EDITOR
			Debug.LogWarning( "VectrosityMesh mesh == null on: " + name.ToString() );
				#endif
			return;
		}
		
		if (line == null || line.vectorObject == null)
		{
			if (line != null) line.StopDrawing3DAuto();
			
			// If line is empty, no need for drawing
			enabled = false;
			return;
		}
		
		// Manual 3D movements caused by 2D Scroll cause gizmo flickering, or would return lines to origin/local position
		if (displaceOnUpdate) this.Displace(false);
	}
	
	void LateUpdate ()
	{
		if (displaceOnLateUpdate) this.Displace(false);
	}
	
	public void Destroy()
	{
		if (line != null)
			VectorLine.Destroy(ref line);
	}
    
	public void Displace( bool scale ) {

		if (line.vectorObject.transform.localPosition != newPosition) 
			line.vectorObject.transform.localPosition = newPosition;
	}
  
	public void setLayer( string _layerName )
	{
		layerName = _layerName;
	}
	
	public void setName( string _newName ) 
	{
		objectName = _newName;
		
		if (line != null && line.vectorObject != null)
		{
			line.vectorObject.transform.name = _newName;
		}
	}
    
	public void setMaterial( string _materialFileName ) {
		// Limitation: NEEDS to load for every line created!
		UnityEngine.Object resource = Resources.Load( _materialFileName );
        Material mat = Instantiate(resource) as Material;
        if (mat != null) setMaterial(mat);
		
		resource = null;
	}
	
	public void setMaterial( Material _material ) 
	{
		lineMaterial = _material; // Allow switching of the material
	}
	
	public void setWidth( int _width ) {
		
		width = _width;
	
		if (line != null)
		  if (line.vectorObject != null)
		    if (width != line.lineWidth) // Does not need to be applied constantly
				line.lineWidth = width;
		
	}
	
	public void Move( Vector3 _newPosition ) {
		if (line != null)
		  if (line.vectorObject != null)
			line.vectorObject.transform.localPosition = _newPosition;
	}
}
