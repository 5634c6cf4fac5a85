/*
 * Runs the level title card. When play is enabled it slides the triangle left and fades the title
 * elements out, then hides the introduction. end() does the reverse for level completion: it sets
 * every element to transparent and fades the complete banner in, and callers can yield on it to
 * wait until it finishes.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using entities;
using player;

namespace ui 
{
    public class LevelIntroduction : Entity
    {
        [SerializeField] private GameObject triangle;
        [SerializeField] private GameObject fork;
        [SerializeField] private GameObject title;
        [SerializeField] private GameObject complete;
        [SerializeField] private GameObject introduction;

        private void Start()
        {   
            complete.SetActive(false);
            // With play disabled the card stays up and does not fade.
            if(player.Controls.playable)
            {
                StartCoroutine(intro());
            }
        }

        private IEnumerator intro()
        {
            yield return new WaitForSeconds(1f);
            // 100 steps of 0.01 alpha take an opaque element to fully transparent and move the
            // triangle 500 units; each wait lasts at least a frame, so the slide takes at least a
            // second.
            for(int i = 0; i < 100; i ++)
            {
                triangle.transform.position -= new Vector3(5f, 0, 0f);
                fadeBackground(introduction, 0.01f);
                fadeBackground(fork, 0.01f);
                fadeBackground(title, 0.01f);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(1f);
            introduction.SetActive(false);
        }

        private void endState()
        {
            complete.SetActive(true);
            setTransparency(introduction, 0f);
            setTransparency(title, 0f);
            setTransparency(fork, 0f);
            setTransparency(triangle, 0f);
            setTransparency(complete, 0f);
        }

        /// <summary>
        /// Changes the alpha of the CanvasRenderer color by f; a negative f fades in.
        /// </summary>
        private void fadeBackground(GameObject g, float f = 0.01f)
        {
            CanvasRenderer r = g.GetComponent<CanvasRenderer>();
            Vector4 v =  r.GetColor();
            v.w -= f;
            r.SetColor(v);
        }

        private void setTransparency(GameObject g, float f = 1f)
        {
            CanvasRenderer r = g.GetComponent<CanvasRenderer>();
            Vector4 v =  r.GetColor();
            v.w = f;
            r.SetColor(v);
        }

        public IEnumerator end()
        {
            endState();
            for(int i = 0; i < 100; i ++)
            {
                // Starting from the alpha 0 that endState set, 100 steps of +0.01 reach 1.
                fadeBackground(complete, -0.01f);
                yield return new WaitForSeconds(0.01f);
            }
            yield return new WaitForSeconds(1f);
        }
    }
}
