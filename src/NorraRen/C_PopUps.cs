/*
 * Shows a localised quit-confirmation dialog through an Android plugin and quits when the answer
 * is the confirm choice. f_Init must run first, because the static f_ShowDialogAppQuit calls
 * through mc_this; the manager's f_Start does this. Texts default to English and are swapped for
 * seven system languages.
 */
using UnityEngine;
using NorraRen;

namespace NorraRen
{
	public class C_PopUps : MonoBehaviour
	{
		private static C_PopUps mc_this; // обьект с кем будем работать

		public C_PopUps()
		{
			
		}

		// ----- вызов функции в Awake или Start у обьекта --------------
		public void f_Init()
		{
			mc_this = this; // 1.сама инициализация обьекта
		}

		// -------------- выход с игры -------------------
		public static void f_ShowDialogAppQuit()
		{
			// Предварительный вывод
			string strTitle 		= "Exit the game.";
			// English texts remain for any system language not matched below.
			string strMessage 	= "Are you sure you want to quit ?";
			string strOkText 		= "Go out";
			string strNoText		= "Continue";

			// localization
			if(Application.systemLanguage == SystemLanguage.Russian)
			{
				strTitle 		= "Выйти с игры.";
				strMessage 	= "Вы увереные что хотите выйти ?";
				strOkText 		= "Выйти";
				strNoText		= "Продолжить";
			}
			else if(Application.systemLanguage == SystemLanguage.Portuguese)
			{
				strTitle 		= "Sair do jogo.";
				strMessage 	= "Você tem certeza que quer sair ?";
				strOkText 		= "Saia";
				strNoText		= "Continuar";
			}
			else if(Application.systemLanguage == SystemLanguage.Spanish)
			{
				strTitle 		= "Salir del juego.";
				strMessage 	= "Seguro que quieres salir ?";
				strOkText 		= "Fuera";
				strNoText		= "Continuar";
			}
			else if(Application.systemLanguage == SystemLanguage.German)
			{
				strTitle 		= "Verlasse das Spiel.";
				strMessage 	= "Sind Sie sicher, dass Sie aufhören wollen ?";
				strOkText 		= "Hinausgehen";
				strNoText		= "Fortsetzen";
			}
			else if(Application.systemLanguage == SystemLanguage.French)
			{
				strTitle 		= "Quitter le jeu.";
				strMessage 	= "Êtes-vous sûr de vouloir quitter ?";
				strOkText 		= "Sortir";
				strNoText		= "Continuer";
			}
			else if(Application.systemLanguage == SystemLanguage.Italian)
			{
				strTitle 		= "Uscire dal gioco.";
				strMessage 	= "Sei sicuro di voler uscire ?";
				strOkText 		= "Esci";
				strNoText		= "Continua";
			}

			else if(Application.systemLanguage == SystemLanguage.Polish)
			{
				strTitle 		= "Wyjdź z gry.";
				strMessage 	= "Czy na pewno chcesz rzucić ?";
				strOkText 		= "Wychodzić";
				strNoText		= "Kontyntynuj";
			}

			// If f_Init has not run, mc_this is null and this call throws.
			mc_this.f_SendJawa(strTitle,strMessage, strOkText, strNoText);

		}
		// ----------------------------------------------------------
		public void f_SendJawa(string _title, string _mess, string _butOk, string _butNo)
		{
			AndroidJavaClass classPlugin = new AndroidJavaClass ("com.yovostudio.plugin.C_Popups");
			// Title, message, confirm label and cancel label are passed in that order.
			classPlugin.CallStatic("fShowDialog",_title, _mess, _butOk, _butNo);
		}
		// ----------------------------------------------------------
		void f_OnResultPopUps(string _answer)
		{
			// The answer arrives as a numeric string: 0 quits the game, any other number keeps it
			// running, and a non-numeric string makes int.Parse throw.
			if(int.Parse(_answer) == 0)
			{
				C_ManagerDradetec.f_AppExit();
			}
		}
	}
}
