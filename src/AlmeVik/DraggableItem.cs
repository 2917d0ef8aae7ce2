/*
 * Abstract draggable object. On press it swaps its BoxCollider2D for its CircleCollider2D and
 * calls startdrag, and while held it follows the touch position. On release a coroutine eases it
 * back to its post-init position, restores the colliders and calls finishdrag.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace AlmeVik
{
    public abstract class DraggableItem : AbstractClickableEntity
    {
        Transform tf;
        BoxCollider2D chooseArea;
        Vector3 originalPos;
        CircleCollider2D circleCol;

        public abstract void prepare();
        public abstract void startdrag();
        public abstract void onDragging();
        public abstract void finishdrag();

        protected override void init()
        {
            // Prepare Instance
            tf = transform;
            chooseArea = GetComponent<BoxCollider2D>();

            // Init 
            prepare();

            // The return point is recorded after prepare, so a position the subclass sets in
            // prepare becomes the place the item goes back to.
            originalPos = tf.position;
            circleCol = GetComponent<CircleCollider2D>();
            circleCol.enabled = false;
        }

        public override void onPress()
        {
            chooseArea.enabled = false;
            circleCol.enabled = true;
            startdrag();
        }

        public override void onHold(Vector3 where)
        {
            tf.position = where;
            onDragging();
        }

        public override void onRelease()
        {
            StartCoroutine(goBack());
        }

        IEnumerator goBack()
        {
            while (true)
            {
                if (Vector3.Distance(tf.position, originalPos) < 0.05f)
                {
                    tf.position = originalPos;
                    break;
                }

                // Moves 5 times deltaTime of the remaining gap each frame, about 8% at 60 fps, so
                // it slows near the target and snaps into place once within 0.05 units.
                tf.position = Vector3.Lerp(tf.position, originalPos, 5f * Time.deltaTime);
                yield return new WaitForEndOfFrame();
            }

            chooseArea.enabled = true;
            circleCol.enabled = false;
            finishdrag();
        }

        public override void onExecute()
        {
            // nothing here
        }
    }
}
