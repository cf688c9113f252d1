using UnityEngine;

/// <summary>
/// A family member's figure. There is no Animator here, so the state is kept in a plain field.
/// Idle(true) also says one of the member's three idle lines, unless _isPlaySound was turned off.
/// </summary>
public class C_Animation : MonoBehaviour {
	[SerializeField] private C_Audio.AnimalType me_animalType;
	[SerializeField] private C_Audio.AnimalPol me_animalPol;
	public bool _isPlaySound = true;
	private string _state;
	private int _idIdle;

	public void ActivStart() {
		_state = "Start";
	}

	public void DiactivStart() {
		_state = "Walk";
	}

	public void Walk(bool _activSound) {
		_state = "Walk";
	}

	public void WalkAnimation(bool _activSound) {
		_state = "Walk";
	}

	public void Idle(bool _activSound) {
		_state = "Idle";
		if (_activSound && _isPlaySound) {
			C_Audio.f_PlayAnimal(me_animalType, me_animalPol, _idIdle, 0.5f);
			_idIdle = (_idIdle + 1) % 3;
		}
	}

	public void ResetTrigger() {
		_state = string.Empty;
	}
}
