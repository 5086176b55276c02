/*
 * Runs difficulty in fixed steps. It raises the static level on a growing schedule and sets
 * spawnPlatform, which platformSpawner reads and clears, after enough steps with the player moving
 * fast.
 */
using UnityEngine;

public class gameController : MonoBehaviour {

    public 	static 	int 				level;
    public 	static 	bool 				spawnPlatform;
    public 			Rigidbody2D 		playerRigidbody;
	/// <summary>
	/// Starts at 160, which is above the level-1 limit of 150.4, so the first physics step asks for
	/// a platform.
	/// </summary>
	private 		float 				platTimer 		= 	160;
    private			float 				tick;
    private 		float 				threshold		=	600;
    private 		float 				interval		=	20;

    void Start(){
    	playerRigidbody 	= 	GameObject.FindGameObjectWithTag("Player").GetComponent<Rigidbody2D>();
        level 	      		= 	1;
    }
    void FixedUpdate() {
        tick++;
    	if (playerRigidbody.velocity.x > 4f) {
     		platTimer++;
    	}
    	// Level 2 comes after 601 steps. The threshold then becomes 620 and the interval 22, so
    	// level 3 takes 621 more steps, with the threshold next at 642.
    	if (tick > threshold) {
    		tick = 0;
    		level++;
            threshold += interval;
            interval *= 1.1f;
    	}
    	// The limit falls by 9.6 per level, until at level 13 it drops below 40 and the floor of
    	// 40 takes over.
    	if (platTimer > 160 - 9.6f * level && platTimer > 40) {
    		platTimer = 0;
    		spawnPlatform = true;
    	}
    }
}
