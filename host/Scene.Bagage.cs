using UnityEngine;

public partial class Scene {
	void BuildBagage() {
	}
}
