/*
 * Abstract button that gives pressed feedback: on press it switches to the OnHold sprite and
 * changedScale, and on release it restores OnNormal and the scale captured in init. The execute
 * event calls the subclass's run.
 */
using UnityEngine;

namespace AlmeVik
{
    public abstract class ButtonAnimateScale : AbstractClickableEntity
    {
        protected Transform tf;
        protected SpriteRenderer sr;

        public Vector3 changedScale;
        private Vector3 normalScale;
        public Sprite OnNormal;
        public Sprite OnHold;

        public abstract void prepare();

        public abstract void run();

        protected override void init()
        {
            tf = transform;
            sr = GetComponent<SpriteRenderer>();

            // The scale is captured once in init, before any press, so every release returns to
            // that same scale instead of a changed one.
            normalScale = tf.localScale;

            prepare();
        }

        public override void onPress()
        {
            tf.localScale = changedScale;
            sr.sprite = OnHold;
        }

        public override void onHold(Vector3 where)
        {
            // Hold button
        }

        public override void onRelease()
        {
            tf.localScale = normalScale;
            sr.sprite = OnNormal;
        }

        public override void onExecute()
        {
            run();
        }
    }
}
