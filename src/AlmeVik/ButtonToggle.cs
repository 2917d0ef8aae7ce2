/*
 * Abstract on/off button that shows SpriteOn or SpriteOff. With no group, a press flips isOn,
 * calls runAlone and then updates the sprite. Once InitGroup has set a group, a press only calls
 * runGroup; isOn and the sprite are then left to whatever calls SetToggle.
 */
using System;
using UnityEngine;

namespace AlmeVik
{
    public abstract class ButtonToggle : AbstractClickableEntity
    {
        public Sprite SpriteOn;
        public Sprite SpriteOff;

        SpriteRenderer sr;
        protected bool isOn;
        protected GroupButton group;

        public String command;

        public abstract void runAlone();
        public abstract void runGroup();
        public abstract void prepare();

        protected override void init()
        {
            sr = GetComponent<SpriteRenderer>();
            prepare();
        }

        public override void onPress()
        {
            if (group != null)
                runGroup();
            else
            {
                isOn = !isOn;
                runAlone();

                // runAlone runs before the sprite changes, but it already sees the flipped isOn
                // value.
                SetToggle(isOn);
            }
        }

        public override void onHold(Vector3 where)
        {
            // nothing here
        }

        public override void onRelease()
        {
            // nothing here
        }

        public override void onExecute()
        {
            // nothing here
        }

        public void SetToggle(Boolean toggle)
        {
            if (toggle)
                sr.sprite = SpriteOn;
            else
                sr.sprite = SpriteOff;
        }

        public void InitGroup(GroupButton parent)
        {
            group = parent;
        }
    }
}
