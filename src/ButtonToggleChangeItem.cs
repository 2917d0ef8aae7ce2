/*
 * A toggle in a WardRobeController group that sends its commandItem to the group when clicked.
 */
using UnityEngine;
using AlmeVik;

public class ButtonToggleChangeItem : ButtonToggle
{
	public override void prepare()
	{
		loaded = false;
	}
	
	public override void runAlone()
	{
		return;
	}
	
	public override void runGroup()
	{
        // For QUAN, GIAY and MAT, only the first click after prepare asks the group to show the
        // loading scene. Later clicks, and every other item kind, only switch the toggle and the
        // current item.
        switch(commandItem)
        {
            case ITEM.QUAN: case ITEM.GIAY: case ITEM.MAT:
                if (!loaded) {
                    loaded = true;
                    (group as WardRobeController).CallCommand(commandItem, this, true);
                }
                else {
                    (group as WardRobeController).CallCommand(commandItem, this, false);
                }
            break;
            default:
                (group as WardRobeController).CallCommand(commandItem, this, false);
            break;
        }
    	
	}

	public ITEM commandItem;
	private bool loaded;
}
