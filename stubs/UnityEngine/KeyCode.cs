// Stand-in for UnityEngine.KeyCode: the keys the scripts ask for (values as in the engine).
namespace UnityEngine
{
	public enum KeyCode
	{
		None = 0,
		Backspace = 8,
		Tab = 9,
		Return = 13,
		Escape = 27,
		Space = 32,
		Plus = 43,
		Minus = 45,
		A = 97,
		B = 98,
		E = 101,
		F = 102,
		I = 105,
		M = 109,
		R = 114,
		S = 115,
		U = 117,
		Delete = 127,
		KeypadMinus = 269,
		KeypadPlus = 270,
		KeypadEnter = 271,
		UpArrow = 273,
		DownArrow = 274,
		RightArrow = 275,
		LeftArrow = 276,
		F1 = 282,
		F2 = 283,
		F11 = 292,
		F12 = 293,
		LeftControl = 306,
		Mouse0 = 323,
		Mouse1 = 324,
		Mouse2 = 325
	}
}
