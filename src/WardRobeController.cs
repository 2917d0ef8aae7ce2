/*
 * Keeps one toggle in buttonList selected at a time and records the chosen item kind in
 * ChangeItemScene.
 */
using UnityEngine;
using AlmeVik;

public class WardRobeController : GroupButton
{
	// PUBLIC ATTRIBUTE
	public ButtonToggle[] buttonList;
    public Scene current;
    
    private int counter;
    
    public void reset()
    {
        // Selects the first button and makes this the group of every button; buttonList must not
        // be empty.
        buttonList[0].SetToggle(true);
        counter = 0;
        while(counter < buttonList.Length)
        {
            buttonList[counter].InitGroup(this);
            counter++;
        }
    }
	
    public void CallCommand(ITEM itemCmd, ButtonToggle sender, bool loadingScene)
	{
        // When requested, shows the loading screen going from current to current with the Item
        // type before switching.
        if(loadingScene)
        {
            LoadingScene.instance.ShowLoadingScene(current, current,LoadingType.Item);
        }
        counter = 0;
        while(counter < buttonList.Length)
		{
            // Clearing every toggle and then setting the sender leaves exactly the sender
            // selected.
            buttonList[counter].SetToggle(false);
            counter++;
        }
        sender.SetToggle(true);
        ChangeItemScene.instance.currentItem = itemCmd;
	}
}
