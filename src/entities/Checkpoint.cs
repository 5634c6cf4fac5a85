/*
 * A checkpoint already behind the player when the scene starts counts as passed. Otherwise it
 * waits with its meatball raised until the player enters its trigger. It then lowers the meatball,
 * swaps the magic particles for sauce, and advances the progression bar, doing this once.
 */
using UnityEngine;
using ui;

namespace entities 
{
    public class Checkpoint : Entity
    {
        [SerializeField] private Movement meatball;
        private int meatballDistance = 7;
        [SerializeField] private ParticleSystem sauce;
        [SerializeField] private ParticleSystem magic;
        private bool activated;

        private void Start()
        {
            // Compares x only, so a checkpoint left of the player is treated as reached.
            if(getPos().x < getPlayer().GetComponent<player.Player>().getPos().x)
            {
                activated = true;
                magic.Stop();
            }
            else
            {
                sauce.Stop();
                // Raises the meatball by meatballDistance; activate moves it back by the same
                // amount.
                meatball.moveVertical(meatballDistance);
            }
        }
        private void activate()
        {
            meatball.moveVertical(-meatballDistance);
            sauce.Play();
            magic.Stop();
            GameObject.Find("Progression Bar").GetComponent<CheckpointBar>().activateCheckPoint();
        }

        private void OnTriggerEnter2D(Collider2D coll)
        {    
            if(!activated && coll.CompareTag("Player"))
            {
                activated = true;
                activate();
            }
        }
    }
}
