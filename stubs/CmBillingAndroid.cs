// Stand-in for the carrier billing SDK: only the exit that the menu calls. It quits the
// application at once, with no dialog.
public class CmBillingAndroid {
	public static CmBillingAndroid Instance = new CmBillingAndroid();

	public void ExitWithUI(){
		UnityEngine.Application.Quit();
	}
}
