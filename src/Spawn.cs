/*
 * Creates mates around this spawner. Start makes maxSpawn random mates and then one player, all
 * through SpawnMate. A random mate takes one of the first three meshes, colours and voice
 * materials and is placed spawnDist from the world origin. A player bred from two parents inherits
 * their shapes and colours and gets a target trait unlike its own. Every mate's Gravity is linked
 * to its Voice and Thought children, to this object, and to this object's parent as its gravity
 * source.
 */
using UnityEngine;

public class Spawn : MonoBehaviour {
	
	public Camera theCamera;
	public GameObject[] mateMesh;
	public Color[] mateColour;
	public Material[] mateVoice;
	public Material[] mateThought;
	public AudioClip[] voiceSfx;
	public float spawnDist = 10;
	public int maxSpawn = 54;
	
	// Use this for initialization
	void Start () {
		for(var i=0;i<maxSpawn;i++){
			SpawnMate(false, null, null);	
		}
		SpawnMate(true, null, null);
	}
	
	// Update is called once per frame
	void Update () {
	
	}
	
	/// <summary>
	/// The locals record which breeding case ran. rand holds a mesh index only when the parents
	/// share a shape, newCol leaves gray only when they share a colour, and newVoice is set only
	/// when they share neither. The check after the cases uses them to choose the kind of target
	/// trait.
	/// </summary>
	public void SpawnMate(bool isPlayer, GameObject parent1, GameObject parent2){
		GameObject go = null;
		int rand = -1;
		Color newCol = Color.gray;
		Material newVoice = null;
		
		
		if(isPlayer){
			if(parent1 != null && parent2 != null){
				Vector3 newPos;
				Debug.Log("Parents!");
				// The child appears at ten times parent1's gravity direction on x and y, with z at
				// 0.
				newPos = new Vector3(parent1.GetComponent<Gravity>().getGravDir().x * 10, parent1.GetComponent<Gravity>().getGravDir().y * 10, 0);
				// Matching names mean both parents are clones of one prefab, since Unity names an
				// instance after its prefab plus "(Clone)"; the loop finds that prefab. Colour
				// then comes from either parent with even odds.
				if(parent1.name == parent2.name){
					for(var i=0;i<mateMesh.Length;i++){
						if(parent1.name == mateMesh[i].name+"(Clone)"){
							rand = i;
							go = Instantiate(mateMesh[i], newPos, transform.rotation) as GameObject;	
						}
					}
					foreach(Transform child in go.transform)
						if(child.gameObject.name == "Voice")
							go.GetComponent<Gravity>().theVoice = child.gameObject;
						else if(child.gameObject.name == "Thought")
							go.GetComponent<Gravity>().theThought = child.gameObject;
					if(Random.Range(0.0f,1.0f) > 0.5f){
						go.renderer.material.color = parent2.renderer.material.color;
						go.GetComponent<Gravity>().theVoice.renderer.material = mateVoice[Random.Range(0,3)];
					}else{
						go.GetComponent<Gravity>().theVoice.renderer.material = mateVoice[Random.Range(0,3)];
						go.renderer.material.color = parent1.renderer.material.color;	
					}
					
					
				}else if(parent1.renderer.material.color == parent2.renderer.material.color){
					if(Random.Range(0.0f,1.0f) > 0.5f){
						for(var i=0;i<mateMesh.Length;i++){
							if(parent1.name == mateMesh[i].name+"(Clone)"){
								go = Instantiate(mateMesh[i], newPos, transform.rotation) as GameObject;	
							}
						}
						foreach(Transform child in go.transform)
							if(child.gameObject.name == "Voice")
								go.GetComponent<Gravity>().theVoice = child.gameObject;
							else if(child.gameObject.name == "Thought")
								go.GetComponent<Gravity>().theThought = child.gameObject;
						go.GetComponent<Gravity>().theVoice.renderer.material = mateVoice[Random.Range(0,3)];
					}else{
						for(var i=0;i<mateMesh.Length;i++){
							if(parent2.name == mateMesh[i].name+"(Clone)"){
								go = Instantiate(mateMesh[i], newPos, transform.rotation) as GameObject;	
							}
						}
						foreach(Transform child in go.transform)
							if(child.gameObject.name == "Voice")
								go.GetComponent<Gravity>().theVoice = child.gameObject;
							else if(child.gameObject.name == "Thought")
								go.GetComponent<Gravity>().theThought = child.gameObject;
						go.GetComponent<Gravity>().theVoice.renderer.material = mateVoice[Random.Range(0,3)];
					}
					go.renderer.material.color = newCol = parent1.renderer.material.color;
					
				}else{
					
					// Nothing shared: one parent's shape is crossed with the other's colour, and
					// the random voice is kept in newVoice.
					if(Random.Range(0.0f,1.0f) > 0.5f){
						for(var i=0;i<mateMesh.Length;i++){
							if(parent1.name == mateMesh[i].name+"(Clone)"){
								go = Instantiate(mateMesh[i], newPos, transform.rotation) as GameObject;	
							}
						}
						go.renderer.material.color = parent2.renderer.material.color;
					}else{
						for(var i=0;i<mateMesh.Length;i++){
							Debug.Log(parent2.name+" - "+mateMesh[i].name);
							if(parent2.name == mateMesh[i].name+"(Clone)"){
								go = Instantiate(mateMesh[i], newPos, transform.rotation) as GameObject;	
							}
						}
						go.renderer.material.color = parent1.renderer.material.color;
					}
					foreach(Transform child in go.transform)
						if(child.gameObject.name == "Voice")
							go.GetComponent<Gravity>().theVoice = child.gameObject;
						else if(child.gameObject.name == "Thought")
							go.GetComponent<Gravity>().theThought = child.gameObject;
					go.GetComponent<Gravity>().theVoice.renderer.material = newVoice = mateVoice[Random.Range(0,3)];
				}	
			
			
				// A random index from 0 to 2 is redrawn until its entry differs from the child's
				// own. For example, a child with mesh 1 keeps drawing until it gets 0 or 2, and
				// that mesh's name becomes the target.
				if(rand != -1){
					Debug.Log("SHAPE");
					var i = Random.Range(0,3);
					while(mateMesh[rand] == mateMesh[i]){
						i = Random.Range(0,3);	
					}
					go.GetComponent<Mate>().targetShape = mateMesh[i].name;
				}else if(newCol != Color.gray){
					Debug.Log("COLOUR");
					var i = Random.Range(0,3);
					while(newCol == mateColour[i]){
						i = Random.Range(0,3);	
					}
					go.GetComponent<Mate>().targetColour = mateColour[i];
				}else if(newVoice != null){
					Debug.Log("VOICE");
					var i = Random.Range(0,3);
					while(newVoice == mateVoice[i]){
						i = Random.Range(0,3);	
					}
					go.GetComponent<Mate>().targetVoice = mateVoice[i];
				}
			}else{
				var quat = Quaternion.AngleAxis(Random.Range(0.0f,359.0f), Vector3.forward);
		        var newPos = Vector3.up * spawnDist;
		        newPos = quat * newPos;  
				
				rand = Random.Range(0,3);
				go = Instantiate(mateMesh[rand], newPos, transform.rotation) as GameObject;	
				go.renderer.material.color = mateColour[Random.Range(0,3)];
				foreach(Transform child in go.transform)
				    if(child.gameObject.name == "Voice")
						go.GetComponent<Gravity>().theVoice = child.gameObject;
					else if(child.gameObject.name == "Thought")
						go.GetComponent<Gravity>().theThought = child.gameObject;
				go.GetComponent<Gravity>().theVoice.renderer.material = mateVoice[Random.Range(0,3)];
			
				var i = Random.Range(0,3);
				while(mateMesh[rand] == mateMesh[i]){
					i = Random.Range(0,3);	
				}
				go.GetComponent<Mate>().targetShape = mateMesh[i].name;
			}
			
			// Only the player is followed by the camera's SmoothFollow2DC, and initMate runs after
			// its target has been set.
			go.GetComponent<Gravity>().theCamera = theCamera.gameObject;	
			go.GetComponent<Gravity>().theCamera.GetComponent<SmoothFollow2DC>().target = go.transform;
			go.GetComponent<Gravity>().isPlayer = true;
			go.GetComponent<Mate>().initMate();
		}else{
			// The point spawnDist above the origin is rotated about z; 90 degrees with spawnDist
			// 10 gives about (-10, 0, 0).
			var quat = Quaternion.AngleAxis(Random.Range(0.0f,359.0f), Vector3.forward);
	        var newPos = Vector3.up * spawnDist;
	        newPos = quat * newPos;  
			
			rand = Random.Range(0,3);
			go = Instantiate(mateMesh[rand], newPos, transform.rotation) as GameObject;	
			go.renderer.material.color = mateColour[Random.Range(0,3)];
			foreach(Transform child in go.transform)
			    if(child.gameObject.name == "Voice")
					go.GetComponent<Gravity>().theVoice = child.gameObject;
				else if(child.gameObject.name == "Thought")
					go.GetComponent<Gravity>().theThought = child.gameObject;
			go.GetComponent<Gravity>().theVoice.renderer.material = mateVoice[Random.Range(0,3)];
		}
		
		// Every path reaches here, so the spawner needs a parent to act as the gravity source.
		go.GetComponent<Gravity>().gravSource = transform.parent.gameObject;
		go.GetComponent<Gravity>().theSpawner = gameObject;
	}
}
