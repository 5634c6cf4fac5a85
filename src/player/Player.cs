/*
 * Moves the camera with the player and prepares the start of the level. Normally the camera tracks
 * the player's X and shifts its height by whole screen heights when the player leaves view. In
 * boss mode it uses a fixed X and eases toward a height just above the boss. Start resets the
 * shared playable flag, places the player at the saved spawn point, and outside the village scene
 * hides the outro, plus the intro when resuming from a checkpoint.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using ui;
using healthsystem;
using customAnimator;
using entities;
using data;
using enemy;

namespace player
{
    [RequireComponent(typeof(Controls))]
    public class Player : PlatformerCharacter2D
    {
        //Variables
        float camY = 1.1f;

        //Objects
        Controls controls;

        [SerializeField] GameObject cam;
        [SerializeField] GameObject intro;
        [SerializeField] GameObject outro;

        bool isVisible = false;

        public enum SpecialCamera { none, boss1 };
        SpecialCamera specialCam = SpecialCamera.none;

        /// <summary>
        /// Must be set through setBoss before switching to the boss1 camera, because both boss
        /// camera methods read its position.
        /// </summary>
        Boss boss;

        public void setBoss(Boss boss)
        {
            this.boss = boss;
        }

        // Start is called before the first frame update
        void Start()
        {
            Controls.playable = true;
            setPos(GameData.getSpawnPoint());
            if(!GameData.isVillageScene())
            {
                outro.SetActive(false);
                if (SaveLoad.savedGame.getCheckpoint() > 0)
                {
                    intro.SetActive(false);
                }
            }
            controls = GetComponent<Controls>();
            changeCamY();
        }

        // Update is called once per frame
        void Update()
        {
           //Camera Controls 
           if(specialCam == SpecialCamera.none)
            {
                CamControl();
            } else if (specialCam == SpecialCamera.boss1)
            {
                bossOneCam();
            }
        }

        public void changeCam(SpecialCamera newCam)
        {
            specialCam = newCam;

            if(specialCam == SpecialCamera.boss1)
            {
                // Snaps the camera straight away so boss mode begins already framed on the boss.
                cam.transform.position = new Vector3(73.3f, boss.transform.position.y + 0.5f, cam.transform.position.z);
            }
        }

        void bossOneCam()
        {
            float x = 73.3f; //Cam X
            float y = boss.transform.position.y + 0.5f; //Cam Y
            Vector3 target = new Vector3(x, y, cam.transform.position.z);
            // A new zero velocity is created each frame, so SmoothDamp carries no momentum between
            // frames and each frame moves part of the way toward the target with a 0.5 smooth
            // time.
            Vector3 velocity = Vector3.zero;

            target = Vector3.SmoothDamp(cam.transform.position, target, ref velocity, 0.5f);

            cam.transform.position = target;
        }

        void CamControl()
        {
            float x = gameObject.transform.position.x;
            cam.transform.position = new Vector3(x, camY, cam.transform.position.z);
        }

        void changeCamY()
        {
            // A special camera ignores height steps.
            if (specialCam != SpecialCamera.none)
            {
                return;
            }

            float height = 2.325f; //Size of the camera
            // One step toward the player, for example camY 1.1 with the player at y 4 becomes
            // 3.425, and if the player is still unseen 0.1 s later it becomes 5.75.
            if (camY < gameObject.transform.position.y)
            {
                camY += height;
            }
            else
            {
                camY -= height;
            }

            // Starts a retry loop: while the renderer stays invisible, refresh calls this again
            // every 0.1 s until OnBecameVisible sets the flag.
            if (!isVisible && gameObject.activeInHierarchy)
            {
                StartCoroutine(refresh());
            }
        }

        IEnumerator refresh()
        {
            yield return new WaitForSeconds(0.1f);
            if (!isVisible)
            {
                changeCamY();
            }
        }

        /// <summary>
        /// Unity calls these two methods when the renderer leaves or enters a camera's view.
        /// </summary>
        private void OnBecameInvisible()
        {
            isVisible = false;
            changeCamY();
        }

        private void OnBecameVisible()
        {
            isVisible = true;
        }
    }
}
