/*
 * Wraps a native keyboard library's exported functions in instance methods that turn each native
 * status into a bool and never let an exception escape. Callers pass the VirtualKey and LedState
 * enums, which are cast to their underlying integers before the native call, so those numeric
 * values are exactly what the library receives. The class holds no fields, so every instance
 * behaves the same and any ordering between install, LED, switch and reset calls is left to the
 * native side.
 */
using System;
using System.Runtime.InteropServices;

internal class KeyboardUtility
{
	public enum OemKey
	{
		None = 0,
		Key218 = 218,
		Key229 = 229,
		Key230 = 230,
		Key231 = 231,
		Key232 = 232,
		Key233 = 233,
		Key234 = 234,
		Key235 = 235,
		Key236 = 236,
		Key237 = 237,
		Key238 = 238,
		Key239 = 239,
		Key241 = 241,
		Key242 = 242,
		Key243 = 243,
		Key244 = 244,
		Key245 = 245,
		Key246 = 246,
		Key247 = 247,
		Key248 = 248,
		Key249 = 249,
		Key250 = 250,
		Key251 = 251,
		Key252 = 252,
		Key253 = 253,
		Key254 = 254
	}
	/// <summary>
	/// Members reach the native LED call as their integer values, so NumpadSubtract sends 109 and
	/// F1 sends 112; renumbering a member changes which key the library addresses.
	/// </summary>
	public enum VirtualKey
	{
		None = 0,
		F1 = 112,
		F2 = 113,
		F3 = 114,
		F4 = 115,
		F5 = 116,
		F6 = 117,
		F7 = 118,
		F8 = 119,
		F9 = 120,
		F10 = 121,
		F11 = 122,
		F12 = 123,
		Key212 = 212,
		Key213 = 213,
		Key214 = 214,
		Key215 = 215,
		Key216 = 216,
		Key217 = 217,
		Key218 = 218,
		Key237 = 237,
		Key238 = 238,
		Key242 = 242,
		Key243 = 243,
		Key244 = 244,
		Key245 = 245,
		Key246 = 246,
		Key247 = 247,
		Key248 = 248,
		Key249 = 249,
		Key250 = 250,
		Key251 = 251,
		Key252 = 252,
		NumpadSubtract = 109,
		NumpadDecimal = 110
	}
	/// <summary>
	/// The implicit values 0 to 3 in declaration order are what the native calls receive; inserting
	/// a member before Flashing would shift the codes sent for every later state.
	/// </summary>
	public enum LedState
	{
		Off,
		On,
		Blinking,
		Flashing
	}
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdInstall")]
	private static extern long NativeInstall(IntPtr p0, bool p1);
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdUninstall")]
	private static extern long NativeUninstall();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdSetLed")]
	private static extern long NativeSetLed(uint p0, uint p1);
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdSetAllLed")]
	private static extern long NativeSetAllLed(uint p0);
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdSetStandardLed")]
	private static extern long NativeSetStandardLed(uint p0);
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdSwitchKeyPgm")]
	private static extern long NativeSwitchKeyProgram();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdSwitchKeyRst")]
	private static extern long NativeSwitchKeyReset();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdSwitchToPc")]
	private static extern long NativeSwitchToPc();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdReset")]
	private static extern long NativeReset();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdStartTraces")]
	private static extern void NativeStartTraces();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdStopTraces")]
	private static extern void NativeStopTraces();
	[DllImport("kbd_util.dll", EntryPoint = "KBD_AbcaKbdRestoreStandardLeds")]
	private static extern void NativeRestoreStandardLeds();
	/// <summary>
	/// The true argument makes every call to this method a compile error rather than a warning.
	/// </summary>
	[Obsolete("Use AlcPhoneKeyboard class instead. Using the utility dll will cause a msgbox to popup when lormevan keyboard is absent", true)]
	public bool InstallKeyboard(IntPtr windowHandle)
	{
		bool result;
		try
		{
			// The native status counts as success only when strictly positive; zero or a negative
			// value yields false.
			result = (KeyboardUtility.NativeInstall(windowHandle, true) > 0L);
		}
		catch
		{
			// A missing library or entry point raises an exception only when the call is made, and
			// it is reported here as false instead of propagating.
			result = false;
		}
		return result;
	}
	public void UninstallKeyboard()
	{
		try
		{
			// The native return value is discarded and any exception is swallowed, so uninstalling
			// gives the caller no signal of failure.
			KeyboardUtility.NativeUninstall();
		}
		catch
		{
		}
	}
	public bool SetKeyLed(KeyboardUtility.VirtualKey key, KeyboardUtility.LedState state)
	{
		bool result;
		try
		{
			// Example: F3 with Blinking passes 114 and 2 to the native function.
			result = (KeyboardUtility.NativeSetLed((uint)key, (uint)state) > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
	public bool SetAllLeds(KeyboardUtility.LedState state)
	{
		bool result;
		try
		{
			// One state is applied to every LED with the same cast, so On sends 1.
			result = (KeyboardUtility.NativeSetAllLed((uint)state) > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
	public bool SetStandardLed(KeyboardUtility.LedState state)
	{
		bool result;
		try
		{
			result = (KeyboardUtility.NativeSetStandardLed((uint)state) > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
	public void RestoreStandardLeds()
	{
		try
		{
			// Like uninstall, this returns nothing and hides any exception.
			KeyboardUtility.NativeRestoreStandardLeds();
		}
		catch
		{
		}
	}
	public bool SwitchToPc()
	{
		bool result;
		try
		{
			// Uses the same strictly positive success rule as the other switch and reset calls.
			result = (KeyboardUtility.NativeSwitchToPc() > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
	public bool SwitchKeyToProgram()
	{
		bool result;
		try
		{
			result = (KeyboardUtility.NativeSwitchKeyProgram() > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
	public bool SwitchKeyToReset()
	{
		bool result;
		try
		{
			result = (KeyboardUtility.NativeSwitchKeyReset() > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
	public bool Reset()
	{
		bool result;
		try
		{
			result = (KeyboardUtility.NativeReset() > 0L);
		}
		catch
		{
			result = false;
		}
		return result;
	}
}
