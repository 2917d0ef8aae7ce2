/*
 * A ButtonAnimateScale whose prepare and run hooks both do nothing.
 */
using UnityEngine;

public class ButtonActionOnly : AlmeVik.ButtonAnimateScale
{
	public override void prepare()
	{
		return;
	}

	public override void run()
	{
		return;
	}
}
