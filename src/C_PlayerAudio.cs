/*
 * Turns an animal type, a family member and an idle index into one flat sound id. f_Init stores
 * the first instance that calls it in a static field. The nested switches give each animal a block
 * of 12 ids: Hippo 0 to 11, Croko 12 to 23 and Elephant 24 to 35. Each member has 3 ids inside its
 * block. For example, Croko, Mother, idle 1 gives 12 + 3 + 1 = 16.
 */
using UnityEngine;

public class C_PlayerAudio : MonoBehaviour {
	/// <summary>
	/// Set only by the first f_Init call; later calls from other instances leave it unchanged.
	/// </summary>
	static C_PlayerAudio mc_thic;
	/// <summary>
	/// Static scratch result shared by every call; f_SaundId overwrites it at the start of each
	/// call.
	/// </summary>
	static int _idSaund;

	public void f_Init () {
		if (mc_thic == null) {
			mc_thic = this;
		}
	}

	/// <summary>
	/// The cases match enum members by name, so the ids do not depend on the enums' numeric values.
	/// Any idle index other than 0, 1 or 2 leaves the result at its default.
	/// </summary>
	public static int f_SaundId (C_Audio.AnimalType _typeAnimal, C_Audio.AnimalPol _typePol, int _idAnimaIddle) {
		// Any unmatched type, member or idle index returns 0, which is also the id for Hippo,
		// Father, idle 0.
		_idSaund = 0;
		switch (_typeAnimal) {
		case C_Audio.AnimalType.Hippo:
			switch (_typePol) {
			case C_Audio.AnimalPol.Father:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 0;
					break;
				case 1:
					_idSaund = 1;
					break;
				case 2:
					_idSaund = 2;
					break;
				}
				break;
			case C_Audio.AnimalPol.Mother:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 3;
					break;
				case 1:
					_idSaund = 4;
					break;
				case 2:
					_idSaund = 5;
					break;
				}	
				break;
			case C_Audio.AnimalPol.Son:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 6;
					break;
				case 1:
					_idSaund = 7;
					break;
				case 2:
					_idSaund = 8;
					break;
				}	
				break;
			case C_Audio.AnimalPol.Daughter:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 9;
					break;
				case 1:
					_idSaund = 10;
					break;
				case 2:
					_idSaund = 11;
					break;
				}	
				break;
			}
			break;
		case C_Audio.AnimalType.Croko:
			switch (_typePol) {
			case C_Audio.AnimalPol.Father:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 12;
					break;
				case 1:
					_idSaund = 13;
					break;
				case 2:
					_idSaund = 14;
					break;
				}
				break;
			case C_Audio.AnimalPol.Mother:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 15;
					break;
				case 1:
					_idSaund = 16;
					break;
				case 2:
					_idSaund = 17;
					break;
				}	
				break;
			case C_Audio.AnimalPol.Son:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 18;
					break;
				case 1:
					_idSaund = 19;
					break;
				case 2:
					_idSaund = 20;
					break;
				}	
				break;
			case C_Audio.AnimalPol.Daughter:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 21;
					break;
				case 1:
					_idSaund = 22;
					break;
				case 2:
					_idSaund = 23;
					break;
				}	
				break;
			}
			break;
		case C_Audio.AnimalType.Elephant:
			switch (_typePol) {
			case C_Audio.AnimalPol.Father:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 24;
					break;
				case 1:
					_idSaund = 25;
					break;
				case 2:
					_idSaund = 26;
					break;
				}
				break;
			case C_Audio.AnimalPol.Mother:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 27;
					break;
				case 1:
					_idSaund = 28;
					break;
				case 2:
					_idSaund = 29;
					break;
				}	
				break;
			case C_Audio.AnimalPol.Son:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 30;
					break;
				case 1:
					_idSaund = 31;
					break;
				case 2:
					_idSaund = 32;
					break;
				}	
				break;
			case C_Audio.AnimalPol.Daughter:
				switch (_idAnimaIddle) {
				case 0:
					_idSaund = 33;
					break;
				case 1:
					_idSaund = 34;
					break;
				case 2:
					_idSaund = 35;
					break;
				}	
				break;
			}
			break;
		}
		return _idSaund;
	}		
}
