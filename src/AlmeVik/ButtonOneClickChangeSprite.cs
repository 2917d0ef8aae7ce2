/*
 * Abstract button that shows holdSprite while pressed and normalSprite otherwise, and calls run
 * only on the execute event. init sets the normal sprite before calling prepare, so a subclass's
 * prepare can still change that starting sprite.
 */
using UnityEngine;

namespace AlmeVik
{
    public abstract class ButtonOneClickChangeSprite : AbstractClickableEntity
    {
        public Sprite normalSprite;
        public Sprite holdSprite;

        SpriteRenderer sr;

        public abstract void prepare();

        public abstract void run();

        protected override void init()
        {
            sr = GetComponent<SpriteRenderer>();
            sr.sprite = normalSprite;
            prepare();
        }

        public override void onPress()
        {
            sr.sprite = holdSprite;
        }

        public override void onHold(Vector3 where)
        {
            // nothing here
        }

        public override void onRelease()
        {
            sr.sprite = normalSprite;
        }

        public override void onExecute()
        {
            run();
        }
    }
}
