/*
 * Drives a USB HID device through feature reports. Each command method clears the shared 65-byte
 * output report, writes a zero byte and the command code, and sends it through MyUsb. Queries then
 * read the reply into the shared input report, whose fields start at offset 2. Because both report
 * buffers are single fields reused by every call, commands must not overlap, and each one
 * overwrites the previous reply. FindArcaze has to succeed first: it locates the device and shuts
 * it down again when its firmware version differs from the one given to the constructor.
 */
using System;
using Microsoft.Win32.SafeHandles;
using System.Windows.Forms;

namespace SyviRen
{
  public class ArcazeCmd
  {
    public bool Detected { get { return MyUsb._MyDeviceDetected; } }
    public bool Connected { get { return MyUsb._MyDeviceDetected; } }
    public const int RAM_SIZE = 4096;
    /// <summary>
    /// Command codes, written at offset 1 of every output report right after the leading zero byte.
    /// </summary>
    public enum cmd
    {
      CMD_READ_RAM = 2,
      CMD_WRITE_TO_RAM = 3,
      CMD_COPY_FLASH_TO_RAM = 4,
      CMD_CLEAR_FLASH = 5,
      CMD_PROG_RAM_TO_FLASH = 6,
      CMD_CLEAR_RAM = 7,
      CMD_READ_PORTS = 8,
      CMD_SET_PAD_MODE = 9,
      CMD_READ_DEBUG_INFO = 10,
      CMD_INVALIDATE_FW = 11,
      CMD_VALIDATE_CONFIG = 12,
      CMD_INVALIDATE_CONFIG = 13,
      CMD_ENUMERATE = 14,
      CMD_READ_BOOT_SERIALNUMBER = 15,
      CMD_READ_CONFIG_SERIALNUMBER = 16,
      CMD_READ_STATUS = 17,
      CMD_READ_CONFIG_NUMBER = 18,
      CMD_GET_PAD_MODE = 20,
    };

    /// <summary>
    /// Pad modes as the device returns them for CMD_GET_PAD_MODE and takes them in
    /// CMD_SET_PAD_MODE.
    /// </summary>
    public enum Padmode
    {
      Normal = 1,
      Config = 2
    }

    public enum ConfigStatus
    {
      EMPTY = 255,
      VALID = 254,
      INVALID = 252
    }

    public enum mode
    {
      MODE_NORMAL = 1,
      MODE_CONFIG = 2
    };


    public int FirmwareVersion {
      get
      {
        return MyUsb.FirmwareVersion;
      }
    }

    /// <summary>
    /// High byte as hex without padding, low byte as two hex digits: 0x0104 gives V1.04 and 0x1A05
    /// gives V1A.05.
    /// </summary>
    public string FirmwareVersionStr
    {
      get
      {
        return "V" + (FirmwareVersion >> 8).ToString ("X1") + "." + (FirmwareVersion & 0xff).ToString ("X2");
      }
    }

    public enum FindResult
    {
      Found = 1,
      NotFound = 2,
      WrongFirmware = 3
    };

    /// <summary>
    /// Request and reply buffers shared by every command; a reply read from InFeatureReport is only
    /// valid until the next command replaces it.
    /// </summary>
    public Buffer OutFeatureReport = new Buffer (65);
    public Buffer InFeatureReport = new Buffer (65);
    public UsbLib MyUsb = new UsbLib ();
    public Buffer Ram = new Buffer (RAM_SIZE);

    ListBox lstResult;
    Form frmMain;
    int firmwareVersionNeeded;

    /// <summary>
    /// The list box and form are also handed to MyUsb; firmwareVersionNeeded must equal the
    /// device's version exactly for FindArcaze to accept it.
    /// </summary>
    public ArcazeCmd (ListBox listBox, Form form, int firmwareVersionNeeded)
    {
      lstResult = listBox;
      frmMain = form;
      MyUsb.lstResults = lstResult;
      MyUsb.frmMain = frmMain;
      this.firmwareVersionNeeded = firmwareVersionNeeded;
    }

    /// <summary>
    /// Returns NotFound if no device was detected, and shuts the connection down when the firmware
    /// version differs, so a WrongFirmware device is left closed.
    /// </summary>
    public FindResult FindArcaze ()
    {
      MyUsb.FindTheHid ();
      if (MyUsb._MyDeviceDetected == false)
        return FindResult.NotFound;
      else
        if (FirmwareVersion != firmwareVersionNeeded)
        {
          MyUsb.Shutdown ();
          return FindResult.WrongFirmware;
        }
        else return FindResult.Found;
    }

    /// <summary>
    /// Logs part of the reply to the result list box; the two port values are read as 32-bit
    /// numbers starting at reply offset 2, and the byte after them is returned.
    /// </summary>
    public int cmdReadPorts (ref int portA, ref int portB)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_PORTS);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReport (InFeatureReport.Data, false);
      InFeatureReport.WriteToListBox (lstResult, 1, 16, 4);
      portA = InFeatureReport.ReadUInt32 (2);
      portB = InFeatureReport.ReadUInt32 ();
      return InFeatureReport.ReadUInt8 ();
    }

    /// <summary>
    /// Sends the read-RAM command with no address bytes; cmdReadRam () issues it once before its
    /// chunk loop.
    /// </summary>
    public void cmdSetReadRam (int addr)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_RAM);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
    }

    /// <summary>
    /// Copies device RAM into Ram chunk by chunk. Each request carries the next address, and the
    /// device answers with the address and length of what it returned. The data is stored at that
    /// address, and the first zero length ends the loop. Example: chunks of 60 bytes at 0, 60 and
    /// 120 followed by an empty reply leave 180 bytes filled.
    /// </summary>
    public void cmdReadRam ()
    {
      int addr = 0;
      int len = 0;
      byte[] Data = new byte[60];

      cmdSetReadRam (0);
      Ram.Clear (0);
      do
      {
        cmdReadRam (Data, ref addr, ref len);
        if (len > 0)
          Ram.WriteArray (addr, Data, 0, len);
        // Advances by the reported length rather than a fixed size, so the loop follows whatever
        // chunk size the device chooses.
        addr += len;
      } while (len != 0);
    }

    /// <summary>
    /// Reads one chunk: addr and length go in as the request and come back overwritten with the
    /// device's answer, so the caller learns where the returned bytes belong.
    /// </summary>
    public void cmdReadRam (byte[] Data, ref int addr, ref int length)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_RAM);
      OutFeatureReport.WriteUInt16 (addr);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReport (InFeatureReport.Data, false);
      addr = InFeatureReport.ReadUInt16 (2);
      length = InFeatureReport.ReadUInt8 ();
      // Data bytes start at offset 5, after the address and the length byte; setting ReadPos
      // starts the copy there regardless of where the previous reads stopped.
      InFeatureReport.ReadPos = 5;
      // Data must hold at least length bytes; cmdReadRam () passes a 60-byte array.
      for (int i = 0; i < length; i++)
      {
        Data[i] = (byte)InFeatureReport.ReadUInt8 ();
      }
    }

    public void cmdClearRam ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_CLEAR_RAM);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
    }

    /// <summary>
    /// Request layout: zero, command, 16-bit address, length byte, then length bytes taken from buf
    /// starting at index StartAddr. With five header bytes in the 65-byte report, at most 60 data
    /// bytes fit.
    /// </summary>
    public void cmdWriteRam (int addr, byte[] buf, int StartAddr, int length)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_WRITE_TO_RAM);
      OutFeatureReport.WriteUInt16 (addr);
      OutFeatureReport.WriteUInt8 (length);
      OutFeatureReport.WriteArray (buf, StartAddr, length);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
    }

    public void cmdReadDebugInfo (ref int SectorNumber, ref int Status, ref int Padmode)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_DEBUG_INFO);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReport (InFeatureReport.Data, false);
      SectorNumber = InFeatureReport.ReadUInt8 (2);
      Status = InFeatureReport.ReadUInt8 ();
      Padmode = InFeatureReport.ReadUInt8 ();
    }

    /// <summary>
    /// Sends the sector number as one byte after the command code; no reply is read.
    /// </summary>
    public void cmdCopyFlashToRam (int Sector)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_COPY_FLASH_TO_RAM);
      OutFeatureReport.WriteUInt8 (Sector);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
    }
    /// <summary>
    /// Fetches the reply with GetFeatureReportWait but does not inspect it; cmdProgRamToFlash ()
    /// follows the same pattern.
    /// </summary>
    public void cmdClearFlash ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_CLEAR_FLASH);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, false);
    }
    public void cmdProgRamToFlash ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_PROG_RAM_TO_FLASH);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, false);
    }

    public void cmdEnumerate ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_ENUMERATE);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
    }

    /// <summary>
    /// The reply holds a character count at offset 2 followed by that many bytes; each byte outside
    /// 32..127 becomes '0', so 0x41 0x07 yields A0. cmdReadConfigSerialnumber () and
    /// cmdReadConfigNumber () decode their replies the same way.
    /// </summary>
    public void cmdReadBootSerialnumber (ref string Serialnumber)
    {
      int count;
      char ch;

      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_BOOT_SERIALNUMBER);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, false);

      count = InFeatureReport.ReadUInt8 (2);
      Serialnumber = "";

      for (int i = 0; i < count; i++)
      {
        ch = (char)InFeatureReport.ReadUInt8 ();
        if (ch >= 32 && ch < 128)
          Serialnumber += ch;
        else
          Serialnumber += '0';
      }
    }

    public void cmdReadConfigSerialnumber (ref string Serialnumber)
    {
      int count;
      char ch;

      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_CONFIG_SERIALNUMBER);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, false);

      count = InFeatureReport.ReadUInt8 (2);
      Serialnumber = "";

      for (int i = 0; i < count; i++)
      {
        ch = (char)InFeatureReport.ReadUInt8 ();
        if (ch >= 32 && ch < 128)
          Serialnumber += ch;
        else
          Serialnumber += '0';
      }
    }

    /// <summary>
    /// Returns the byte at reply offset 2 through config; this command and the configuration and
    /// pad-mode queries after it pass true to both transfer calls, unlike the RAM and flash
    /// commands.
    /// </summary>
    public void cmdReadStatus (ref int config)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_STATUS);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, true);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, true);
      config = InFeatureReport.ReadUInt8 (2);
    }

    public void cmdValidateConfiguration ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_VALIDATE_CONFIG);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, true);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, true);
    }

    public void cmdInvalidateConfiguration ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_INVALIDATE_CONFIG);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, true);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, true);
    }

    public void cmdReadConfigNumber (ref string ConfigNumber)
    {
      int count;
      char ch;

      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_READ_CONFIG_NUMBER);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, true);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, true);

      count = InFeatureReport.ReadUInt8 (2);
      ConfigNumber = "";

      for (int i = 0; i < count; i++)
      {
        ch = (char)InFeatureReport.ReadUInt8 ();
        if (ch >= 32 && ch < 128)
          ConfigNumber += ch;
        else
          ConfigNumber += '0';
      }
    }

    /// <summary>
    /// The byte at offset 2 is cast straight to Padmode, so a value other than 1 or 2 comes back as
    /// an unnamed enum value rather than an error.
    /// </summary>
    public Padmode cmdGetPadmode ()
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_GET_PAD_MODE);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, true);
      MyUsb.GetFeatureReportWait (InFeatureReport.Data, true);
      return (Padmode)InFeatureReport.ReadUInt8 (2);
    }

    public void cmdSetPadmode (Padmode padmode)
    {
      OutFeatureReport.Clear (0);
      OutFeatureReport.WriteUInt8 (0);
      OutFeatureReport.WriteUInt8 ((int)cmd.CMD_SET_PAD_MODE);
      OutFeatureReport.WriteUInt8 ((int)padmode);
      MyUsb.SetFeatureReport (OutFeatureReport.Data, false);
    }
  }
}
