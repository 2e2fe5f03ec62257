	/*
	 * Spawns environment chunks along the car's path: one at the origin in Start, then another
	 * whenever moveforward.environmentCheck is set. Each chunk is destroyed after 90 seconds, and
	 * the flag is cleared so that one signal yields one chunk.
	 */
	using UnityEngine;

	public class SceneGenerator : MonoBehaviour 
	{
    public GameObject environment1;
    public GameObject car;
	// Use this for initialization
    void Start()
    {
        moveforward.environmentCheck = true;
        Time.timeScale = 1;
        if (moveforward.environmentCheck)
        {
            transform.position = new Vector3(0, 0, 0);
            var chunk = Instantiate(environment1, transform.position, Quaternion.identity);
            Destroy(chunk, 90);
            moveforward.environmentCheck = false;
        }
            
    }
	
	// Update is called once per frame
    void Update()
    {
        if(moveforward.environmentCheck)
        {
            
            // Places the chunk at the car's x minus 159; a car at x=300 gives a chunk at x=141.
            transform.position = new Vector3(car.transform.position.x-159, 0,0);
            var chunk = Instantiate(environment1, transform.position, Quaternion.identity);
            Destroy(chunk, 90);
            moveforward.environmentCheck = false;  
        }
    }
}
