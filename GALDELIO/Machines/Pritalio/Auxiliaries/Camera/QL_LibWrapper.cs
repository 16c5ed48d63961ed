/*
 * Maps a numeric result code from the camera library to a short readable text, prefixed with the
 * code itself, so callers can log or show any return value, known or not. It is a stateless static
 * helper, and each call builds a new string.
 */
using System;
using GALDELIO.Core.Utility;
using GALDELIO.Machines.Pritalio.Auxiliaries.Camera.LinearCameraControl_Video;
namespace GALDELIO.Machines.Pritalio.Auxiliaries.Camera 
{
	/// <summary>
	/// Translates error codes of the camera library into text.
	/// </summary>
	public class QL_LibWrapper
	{
		/// <summary>
		/// Never returns null. Every code, including negative ones, ends in one of the listed cases
		/// or in the default branch.
		/// </summary>
		public static string TranslateErrorCodeToString(int theCode)
		{
			string aRes;
			switch(theCode)
			{
				case 0:
					aRes = " No error occured.";
					break;
				case 101:
					aRes = "lack of available memory, further working should be impossible";
					break;
				case 102:
					aRes = "Definition of fiducial was not read, either a call of ql_FiducialLoadDefinition is missing or the given file was not found or corrupt";
					break;
				case 103:
					aRes = "Fiducial was not detected (0% recognition)";
					break;
				case 104:
					aRes = "iAlign is not available, due to : 1. dll was not found or 2. the dongle is missing or not recognized";
					break;
				case 201:
					aRes = "error of iAlign library, f.i. iAlign.dll is missing";
					break;
				case 202:
					aRes = "Wrong parameter";
					break;
				case 203:
					aRes = "Benötigt IDS Treiber V3.50 oder größer";
					break;
				case 204:
					aRes = "Nicht implementier, z. B. Kreiskalibrierung mit iAlign";
					break;
				case 205:
					aRes = "Datei hat ungültiges Format, z. B. kein BMP";
					break;
				case 206:
					aRes = "Bild hat falsches Farbformat";
					break;
				case 207:
					aRes = "Bild hat falsche Groesse";
					break;
				case 208:
					aRes = "Kein Bild (nicht intialisiert?)";
					break;
				case 209:
					aRes = "Geraet funktioniert nicht (nicht initialisiert, angeschlossen?)";
					break;
				case 210:
					aRes = "Datei wurde nicht gefunden oder kann nicht gelesen werden";
					break;
				case 211:
					aRes = "Datei konnte nicht geschrieben werden";
					break;
				case 212:
					aRes = "Funktion nicht erlaubt (z. B. falsche Aufrufreihenfolge)";
					break;
				case 213:
					aRes = "Fiducial ist nicht definiert (nur Warnung, Funktion wurde ausgefuehrt)";
					break;
				case 707:
					aRes = "can't load DLL";
					break;
				// Codes not listed here, such as 1 or -1, still produce a message, so the caller
				// never has to check for a missing text.
				default:
					aRes = "No description available";
					break;

			}
			// For example, 202 gives "QLLibError 202; Wrong parameter". Code 0 gives two spaces
			// after the semicolon because its text begins with a space.
			string aFullErrMsg = String.Format("QLLibError {0}; {1}", theCode, aRes);
			return aFullErrMsg;
		}
	}
}
