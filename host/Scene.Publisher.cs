using NorraRen;
using UnityEngine;

/// <summary>The publisher layer: the manager that survives reloads with its ad ids, reward and quit
/// dialog, the test panel of buttons, and the object that the Java side calls back.</summary>
public partial class Scene {
	void BuildPublisher() {
		GameObject manager = Obj("ManagerDradetec", null);
		Add<C_YourData>(manager, "m_admobBannerId", new[] { "banner-test-id" }, "m_admobInterId", new[] { "inter-test-id" },
			"m_admobRewardId", new[] { "reward-test-id" }, "m_periodThroughWhichWeShowInter", 1);
		Add<C_Reward>(manager);
		Add<C_ManagerDradetec>(manager);
		Add<C_PopUps>(Obj("PopUps", manager));
		GameObject panel = Obj("TestPanel", null);
		Add<C_Reward>(panel);
		Add<C_OnGUI>(panel);
		Add<C_CallbackOnUnity>(Obj("CallbackOnUnity", null));
	}
}
