/*
 * Builds a flat ribbon mesh along a spline, one quad GameObject per sample step. createTrail walks
 * x from 0 in sampleRate steps and copies the spline's start, end and next points into a segment.
 * It then hands that segment to createSegment. Quads must be created in order, because
 * segmentIndex and lastEndPointL/R carry each quad's end edge over as the next quad's start edge,
 * which keeps the strip without gaps.
 */
using UnityEngine;
using System;

[Serializable]
public class segment
{
	public Vector3 startPoint;
	public Vector3 endPoint;
	public Vector3 nextPoint;
	public segment() {}
}

[Serializable]
public class mesh_TrailExtruder : MonoBehaviour
{
	public UniformBSpline spline;
	public Material trailMaterial;
	public float sampleRate;
	public Vector3 posOffset;
	private int segmentIndex;
	private Vector3 lastEndPointL;
	private Vector3 lastEndPointR;

	public void Start ()
	{
		segmentIndex = 0;
		createTrail();
	}
	
	public void createTrail()
	{
		float x = 0;
		segment segment;
		// sampleRate must be positive or the loop never ends; with 0.25, x takes 0, 0.25, 0.5 and
		// 0.75, giving four segments.
		while(x < 1)
		{	
			//transfer to segment script
			spline.calcSegment(x, sampleRate);
			segment = new segment();
			segment.startPoint = spline.getStartPoint();
			segment.endPoint = spline.getEndPoint();
			segment.nextPoint = spline.getNextPoint();
			//transfer to segment script

			createSegment(segment);
			
			x += sampleRate;
		}
	}
	
	public void createSegment(segment s)
	{
		GameObject obj = new GameObject();
		obj.AddComponent(typeof(MeshFilter));
		obj.AddComponent(typeof(MeshRenderer));
		obj.renderer.material = trailMaterial;
		obj.name = "trailSegment_" + segmentIndex;
		obj.transform.position = Vector3.zero;
		
		MeshFilter meshF = obj.GetComponent(typeof(MeshFilter)) as MeshFilter;
		Mesh mesh = meshF.mesh;
		mesh.Clear();
		
		//quad vertices
		Vector3[] vertices = new Vector3[4];
		
		//segment points
		Vector3 directionP = s.endPoint - s.startPoint;
		Vector3 nextDirectionP = s.nextPoint - s.endPoint;
		
		//normalized direction
		Vector3 direction = (directionP).normalized;
		Vector3 nextDirection = (nextDirectionP).normalized;
		
		//first segment
		Vector3 segmentStartPointL;
		Vector3 segmentStartPointR;
		
		Vector3 directonPL;
		
		Vector3 segmentEndPointL;
		Vector3 segmentEndPointR;
		
		// The side vector turns the XZ direction 90° about Y: direction (1,0,0) gives (0,0,1), so
		// corners sit one unit left and right of the path.
		Vector3 defaultDir;
		Vector3 defaultDirNext;
		
		//center
		Vector3 center = Vector3.zero;
		
		//create straight structure of segment
		if(segmentIndex == 0)
		{
			//left right dir
			defaultDir = new Vector3 (-direction.z, 0, direction.x);
			defaultDirNext = new Vector3 (-nextDirection.z, 0, nextDirection.x);
			
			//calc segment start points
			segmentStartPointL  = s.startPoint - defaultDir;					
			segmentStartPointR	= s.startPoint + defaultDir;			
			// Averaging this segment's side vector with the next one mitres the end edge. On a
			// straight path it equals defaultDir. For a turn from +x to +z, (0,0,1)+(-1,0,0)
			// normalises to about (-0.71,0,0.71).
			directonPL 			= (defaultDir + defaultDirNext).normalized;
			
			//calc segment end points
			segmentEndPointL = s.endPoint - directonPL;			
			segmentEndPointR = s.endPoint + directonPL;
			
			//set last segment end points
			lastEndPointL = segmentEndPointL;					
			lastEndPointR = segmentEndPointR;
		}
		//after
		else
		{
			//calc segment start points
			segmentStartPointL = lastEndPointL;
			// Reusing the previous end corners means adjacent quads share an edge exactly.
			segmentStartPointR = lastEndPointR;
	
			//left right dir
			defaultDir = new Vector3 (-direction.z, 0, direction.x);
			defaultDirNext = new Vector3 (-nextDirection.z, 0, nextDirection.x);
			
			//calc segment end points
			directonPL 		  = (defaultDir + defaultDirNext).normalized;		
			segmentEndPointL = s.endPoint - directonPL;			
			segmentEndPointR = s.endPoint + directonPL;
			
			//set last segment end points
			lastEndPointL = segmentEndPointL;				
			lastEndPointR = segmentEndPointR;	
		}
		
		//calc vertex adjustments
		for(int index = 0; index < vertices.Length; index++)
		{
			center += vertices[index];
		}
		
		center = center / vertices.Length;
		
		// Corner order is left start, right start, right end, left end, which the two triangles
		// 0-1-2 and 0-2-3 rely on to cover the quad.
		vertices[0] = segmentStartPointL - center;
		vertices[1] = segmentStartPointR - center;
		vertices[2] = segmentEndPointR - center;
		vertices[3] = segmentEndPointL - center;
		
		obj.transform.position = center + posOffset;
		
		//quad uvs
		Vector2[] tex = new Vector2[4];
		// Each quad maps the full texture from 0 to 1, so the texture repeats once per segment.
		tex[0] = new Vector2(0,		0);
		tex[1] = new Vector2(1,		0);
		tex[2] = new Vector2(1,		1);
		tex[3] = new Vector2(0,		1);
		
		//fix normals
		 Vector3[] normals = new Vector3[4];
		 // All normals point straight up whatever the spline's slope.
		 normals[0] = new Vector3(0,		1,		0);
		 normals[1] = new Vector3(0,		1,		0);
		 normals[2] = new Vector3(0,		1,		0);
		 normals[3] = new Vector3(0,		1,		0);
		
		//triangle faces
		int[] faces = new int[3];
		faces = new int[] {0, 1, 2, 0, 2, 3};
		
		mesh.vertices  = vertices;
		mesh.normals   = normals;
		mesh.uv		   = tex;
		mesh.triangles = faces;
		
		// Incrementing after the quad is built means only the first call takes the segmentIndex ==
		// 0 branch.
		segmentIndex++;
	}
}
