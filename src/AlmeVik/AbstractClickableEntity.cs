/*
 * Base for objects that respond to touch. Awake runs the subclass's init, and Start subscribes
 * four handlers to the shared TouchHandle.instance events. Each handler receives the touched
 * GameObject and forwards the event to the matching abstract callback only when that object is
 * this component's own gameObject. Every subscriber therefore hears every touch, but only the
 * touched object acts on it.
 */
using UnityEngine;

namespace AlmeVik
{
    public abstract class AbstractClickableEntity : MonoBehaviour
    {
        protected abstract void init();

        public abstract void onPress();

        public abstract void onHold(Vector3 where);

        public abstract void onRelease();

        public abstract void onExecute();

        void Awake()
        {
            init();
        }

        void Start()
        {
            // Subscribing in Start, after every Awake has run, means init has already prepared the
            // subclass before any touch can reach it.
            TouchHandle.instance.onTouchPress += new TouchHandle.TouchPress(_whenTouchPress);
            TouchHandle.instance.onTouchHolding += new TouchHandle.TouchHolding(_whenTouchHold);
            TouchHandle.instance.onTouchRelease += new TouchHandle.TouchRelease(_whenTouchRelease);
            TouchHandle.instance.onTouchExecute += new TouchHandle.TouchExecute(_whenTouchExecute);
        }

        void _whenTouchPress(GameObject go)
        {
            if (go == gameObject)
            {
                onPress();
            }
        }

        void _whenTouchHold(GameObject go, Vector3 pos)
        {
            if (go == gameObject)
            {
                onHold(pos);
            }
        }

        void _whenTouchRelease(GameObject go)
        {
            if (go == gameObject)
            {
                onRelease();
            }
        }

        void _whenTouchExecute(GameObject go)
        {
            if (go == gameObject)
            {
                onExecute();
            }
        }
    }
}
