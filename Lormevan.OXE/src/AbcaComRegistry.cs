/*
 * Reads and writes configuration under the local-machine registry hive, converting between stored
 * values and an AbcaComSettings object. LoadSettings starts from defaults, fills them from the
 * primary access key and the debug key, then reads the install path through ReadAbcaComPath.
 * SaveSettings goes the other way, creating each key as it goes and writing fixed values beside
 * the caller's trace levels and path. Each public method catches all exceptions and returns a
 * fallback instead of throwing.
 */
using Lormevan.OXE.Abca;
using System;
using System.Diagnostics;
using System.Security.AccessControl;
using System.IO;
using Microsoft.Win32;
using EldaNix.Windows.Forms;

internal abstract class AbcaComRegistry {

	/// <summary>
	/// Registry.KEY_HW.SubKey(HKLM\SOFTWARE\Lormevan\Abca Soft)
	/// </summary>
	private const string _keyAbca = "Software\\Lormevan\\Abca Soft";

	/// <summary>
	/// Registry.KEY_HW.SubKey(HKLM\SOFTWARE\Lormevan\Abca Soft\Lormevan ComHandler)
	/// </summary>
	private const string _keyComHandler = "Software\\Lormevan\\Abca Soft\\Lormevan ComHandler";

	/// <summary>
	/// Registry.KEY_HW.SubKey(HKLM\SOFTWARE\Lormevan\Abca Soft\Configurator\Sessions)
	/// </summary>
	private const string _keySessions = "Software\\Lormevan\\Abca Soft\\Configurator\\Sessions";

	/// <summary>
	/// Registry.KEY_HW.SubKey(HKLM\SOFTWARE\Lormevan\Abca Soft\Configurator\Debug)
	/// </summary>
	private const string _keyDebug = "Software\\Lormevan\\Abca Soft\\Configurator\\Debug";

	/// <summary>
	/// Registry.KEY_HW.SubKey(HKLM\SOFTWARE\Lormevan\Abca Soft\Configurator\Access)
	/// </summary>
	private const string _keyAccess = "Software\\Lormevan\\Abca Soft\\Configurator\\Access";
	/// <summary>
	/// Registry.KEY_HW.SubKey(HKLM\SOFTWARE\Lormevan\Abca Soft\Configurator\Access\ACCESS_1)
	/// </summary>
	private const string _keyPrimary = "Software\\Lormevan\\Abca Soft\\Configurator\\Access\\ACCESS_1";

	private const string _valPath = "Path";
	private const string _valAddress = "Address";
	private const string _valCompany = "Company";
	private const string _valVersion = "Version";
	private const string _valAbcaComTraceIndex = "AbcaCom Trace Index";

	private const string _valSBC = "SBC";
	private const string _valSBC_EE = "SBC_EE";
	private const string _valSBC_BLF = "SBC_BLF";
	private const string _valPort = "Port";
	private const string _valL2Protocol = "L2 Protocol";
	private const string _valDevNo = "Device Number";
	private const string _valTFTPAddress = "TFTP Address";
	private const string _valTFTPAddressOpt1 = "TFTP Address Opt1";
	private const string _valTFTPAddressOpt2 = "TFTP Address Opt2";
	private const string _valName = "Name";
	private const string _valPrimaryAccess = "Primary Access";
	private const string _valSupport = "Support";
	private const string _valAfterL2_Timout = "AfterL2_Timout";
	private const string _valWaitAck_Timout = "WaitAck_Timout";
	private const string _valAccessNumber = "AccessNumber";
	private const string _valABCACOM = "ALCABCACOM";

	/// <summary>
	/// Raw codes stored in the L2 Protocol value; declaration order fixes the numbers, Unset being
	/// 0 and Mode4 being 4, so reordering changes how stored values are read.
	/// </summary>
	private enum L2ProtocolCode
	{
		Unset,
		Mode1,
		Mode2,
		Mode3,
		Mode4,
	}

	public enum L2ProtocolState
	{
		Off,
		On,
		Active,
	}

	/// <summary>
	/// Flags are combined with bitwise OR and stored as one DWord; for example 40 means Abca_Funct
	/// plus Ethernet (8 + 32).
	/// </summary>
	[Flags]
	public enum AbcaComTraceLevels
	{
		None = 0,
		UA_Debug = 1,
		Out_Buffer = 2,
		Inc_Buffer = 4,
		Abca_Funct = 8,
		Abca_RxTxMsg = 16,
		Ethernet = 32,
		UA_RxTxMsg = 64,
		IP_Msg = 128,
	}

	protected AbcaComRegistry()
	{
	}

	/// <summary>
	/// Probes write access by creating the top key, then writing and deleting a temporary DWord;
	/// any exception, such as access being denied, yields false. A missing key is created by the
	/// probe and stays in place.
	/// </summary>
	public static bool CanWriteRegistry()
	{
		RegistryKey _key = null;
		try
		{
            // try to get writing rights on HKLM
             _key = Registry.LocalMachine.CreateSubKey(_keyAbca);

			if (_key != null)
			{
				_key.SetValue("WT", 1, RegistryValueKind.DWord);
				_key.DeleteValue("WT");

				return true;
			}

            return false;
		}
		catch
		{
			return false;
		}
		finally
		{
			if (_key != null)
				_key.Close();
		}

    }
    /// <summary>
    /// Returns the stored Path value, or the supplied default when the key or value is absent; a
    /// non-string value makes the cast throw, which also falls back to the default.
    /// </summary>
    public static string ReadAbcaComPath(string path)
    {
        RegistryKey _key = null;
        try
        {
            _key = Registry.LocalMachine.OpenSubKey( _keyAbca);

            return _key != null ? (string) _key.GetValue(_valPath,path) : path;

        }
        catch
        {
            return path;
        }
        finally
        {
            if (_key != null)
                _key.Close();
        }

    }

    /// <summary>
    /// Stored 0 (Unset) gives On, 2 (Mode2) gives Active, and 1, 3, 4 or any other number gives
    /// Off; so a stored 2 makes LoadSettings report Active.
    /// </summary>
    private static L2ProtocolState L2Protocol(L2ProtocolCode value)
	{
		L2ProtocolState protType = L2ProtocolState.Off;

		switch (value)
		{
			case L2ProtocolCode.Unset:
				protType = L2ProtocolState.On;
				break;
			case L2ProtocolCode.Mode2:
				protType = L2ProtocolState.Active;
				break;
			default:
				break;
		}
		return protType;
	}

    
    /// <summary>
    /// Only fields whose values are present are overwritten, so anything missing keeps its default.
    /// If a read or conversion throws, the settings filled in so far are returned.
    /// </summary>
    public static AbcaComSettings LoadSettings()
	{
		AbcaComSettings settings = new AbcaComSettings();
		RegistryKey _key = null;

		try
		{
			_key = Registry.LocalMachine.OpenSubKey( _keyPrimary);

			if (_key != null)
			{
				string[] _values = _key.GetValueNames();
				if (_values.Length > 0)
				{
					// Names not matched below are ignored; the string switch matches exactly and
					// is case-sensitive.
					foreach (string _name in _values)
					{
						switch (_name)
						{
							case _valDevNo:
								settings.LegacyDeviceNumber = Convert.ToString(_key.GetValue(_name));
								break;

							case _valTFTPAddress:
								settings.LegacyHostName = Convert.ToString(_key.GetValue(_name));
								break;

							case _valTFTPAddressOpt1:
								settings.LegacyHostnameOptional1 = Convert.ToString(_key.GetValue(_name));
								break;

							case _valTFTPAddressOpt2:
								settings.LegacyHostnameOptional2 = Convert.ToString(_key.GetValue(_name));
								break;

							case _valL2Protocol:
								// The integer is cast to the code enum without a range check; an
								// unknown number reaches the default branch of L2Protocol and
								// becomes Off.
								settings.L2Protocol = L2Protocol((L2ProtocolCode)Convert.ToInt32(_key.GetValue(_name)));
								break;

							case _valPort:
								settings.ComportIndex = Convert.ToInt32(_key.GetValue(_name));
								break;

							default:
								break;
						}
					}
				}
			}

			_key = Registry.LocalMachine.OpenSubKey( _keyDebug);

			if (_key != null)
			{
				string[] _values = _key.GetValueNames();

				foreach (string _name in _values)
				{
					switch (_name)
					{
						case _valABCACOM:
							// Unboxes the stored DWord straight into the flags enum; a value of
							// another type throws here, ending the load with the fields read so
							// far.
							settings.TraceLevels = (AbcaComTraceLevels)_key.GetValue(_name);
							break;
					}
				}
			}

            settings.AbcaComPath= 	ReadAbcaComPath(string.Empty);

            return settings;
		}
		catch
		{
			return settings;
		}
		finally
		{
			if (_key != null)
				_key.Close();
		}
	}


	/// <summary>
	/// Only the path and trace levels come from settings, and msg is always left empty. The result
	/// depends only on the primary access key; a failure midway returns false with earlier keys
	/// already written.
	/// </summary>
	public static bool SaveSettings(AbcaComSettings settings, out string msg)
	{
		string retMsg = string.Empty;
        msg = retMsg;
        RegistryKey _key = null;
        try
		{
			_key = Registry.LocalMachine.CreateSubKey(_keyAbca);

			if (_key != null)
			{
				_key.SetValue(_valAddress, "France", RegistryValueKind.String);
				_key.SetValue(_valCompany, "Example Systems Corp", RegistryValueKind.String);
                _key.SetValue(_valPath, settings.AbcaComPath, RegistryValueKind.String);
            }

			_key = Registry.LocalMachine.CreateSubKey(_keyComHandler);

			if (_key != null)
			{
				_key.SetValue(_valAfterL2_Timout, 10, RegistryValueKind.DWord);
				_key.SetValue(_valWaitAck_Timout, 50, RegistryValueKind.DWord);
			}

			_key = Registry.LocalMachine.CreateSubKey(_keySessions);

			if (_key != null)
			{
				_key.SetValue(_valSBC, 1, RegistryValueKind.DWord);
				_key.SetValue(_valSBC_EE, 1, RegistryValueKind.DWord);
				_key.SetValue(_valSBC_BLF, 1, RegistryValueKind.DWord);
			}

			_key = Registry.LocalMachine.CreateSubKey(_keyDebug);

			if (_key != null)
			{
				// Flags are stored as their integer, the same number LoadSettings casts back.
				_key.SetValue(_valABCACOM, (int)settings.TraceLevels, RegistryValueKind.DWord);
			}

			_key = Registry.LocalMachine.CreateSubKey(_keyAccess);

			if (_key != null)
			{
				_key.SetValue(_valAccessNumber, 1, RegistryValueKind.DWord);
			}

			_key = Registry.LocalMachine.CreateSubKey(_keyPrimary);

			if (_key != null)
			{
				_key.SetValue(_valName, _valPrimaryAccess, RegistryValueKind.String);
				// Mode2 is written only where no protocol is set yet; a code already there (the
				// user's choice, which LoadSettings reads into L2Protocol) is kept as it is.
				if (_key.GetValue(_valL2Protocol) == null)
					_key.SetValue(_valL2Protocol, L2ProtocolCode.Mode2, RegistryValueKind.DWord);
				_key.SetValue(_valSupport, 0, RegistryValueKind.DWord);
			}

			return _key != null;
		}
		catch
		{
			return false;
		}

		finally
		{
			if (_key != null)
				_key.Close();
		}
	}

}
