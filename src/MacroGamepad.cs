/*
 * Gamepad form of Macro that offers forty input names (A01 to A20, B01 to B20) and appends gamepad
 * steps to MacroItemList as ItemGamepad objects. A macro is built empty, by copying the fields of
 * an existing Macro, or filled by ReadMacroItems. ReadMacroItems decodes the stored step list and
 * description from a Buffer and leaves the buffer's read position where it found it.
 */
using System;

namespace SyviRen
{
  public class MacroGamepad : Macro
  {
    string[] inputStrings = new string[]
    {
      "A01",
      "A02",
      "A03",
      "A04",
      "A05",
      "A06",
      "A07",
      "A08",
      "A09",
      "A10",
      "A11",
      "A12",
      "A13",
      "A14",
      "A15",
      "A16",
      "A17",
      "A18",
      "A19",
      "A20",
      "B01",
      "B02",
      "B03",
      "B04",
      "B05",
      "B06",
      "B07",
      "B08",
      "B09",
      "B10",
      "B11",
      "B12",
      "B13",
      "B14",
      "B15",
      "B16",
      "B17",
      "B18",
      "B19",
      "B20"
    };

    public MacroGamepad() : base()
    {
      inputs = inputStrings;
    }

    /// <summary>
    /// Copies the stored fields of an existing macro and then sets the gamepad input names, so a
    /// generic macro can be carried over as a gamepad macro.
    /// </summary>
    public MacroGamepad(Macro macro) : base()
    {
      UsbInterfaceNum = macro.UsbInterfaceNum;
      Input = macro.Input;
      Delay = macro.Delay;
      Pulse = macro.Pulse;
      MacroPtr = macro.MacroPtr;
      KeyMask = macro.KeyMask;
      Port = macro.Port;
      Trigger = macro.Trigger;
      HidType = macro.HidType;
      Description = macro.Description;
      MacroItemList = macro.MacroItemList;
      inputs = inputStrings;
    }

    public void AddStepX(ItemGamepad.PositionX pos)
    {
      // Each step pairs a command byte with its data bytes; the low digit of the command matches
      // the data length, as ButtonXY (0x72) carries two bytes.
      MacroItemList.Add(new ItemGamepad((byte)ItemGamepad.Commands.ButtonX, new byte[] { (byte)pos }, 1));
    }

    public void AddStepY(ItemGamepad.PositionY pos)
    {
      MacroItemList.Add(new ItemGamepad((byte)ItemGamepad.Commands.ButtonY, new byte[] { (byte)pos }, 1));
    }

    public void AddStepXY(ItemGamepad.PositionX posX, ItemGamepad.PositionY posY)
    {
      MacroItemList.Add(new ItemGamepad((byte)ItemGamepad.Commands.ButtonXY, new byte[] { (byte)posX, (byte)posY }, 2)); 
    }

    /// <summary>
    /// Only the low byte of scanCode is stored; for example 0x104 is stored as 0x04.
    /// </summary>
    public void AddStepKey(int scanCode)
    {
      MacroItemList.Add(new ItemGamepad((byte)ItemGamepad.Commands.Button, new byte[] { (byte)scanCode }, 1));
    }

    public void AddZ(ItemGamepad.PositionZ pos)
    {
      MacroItemList.Add(new ItemGamepad((byte)ItemGamepad.Commands.Z, new byte[] { (byte)pos }, 1));
    }

    public void AddR(ItemGamepad.PositionR pos)
    {
      MacroItemList.Add(new ItemGamepad((byte)ItemGamepad.Commands.R, new byte[] { (byte)pos }, 1));
    }

    /// <summary>
    /// Reads items starting at MacroPtr until the End command, which is consumed but not added,
    /// then reads a zero-terminated description directly after it. The saved read position is
    /// restored at the end, so a caller walking the buffer continues where it was.
    /// </summary>
    public override void ReadMacroItems(Buffer b)
    {
      int ptrStore = b.ReadPos;

      //read macro items from flash
      b.ReadPos = (int)MacroPtr;
      MacroItem macroItem;
      int cmd = 0;
      do
      {
        macroItem = new ItemGamepad();
        macroItem.ReadBuffer(b);
        cmd = macroItem.Command;
        if (cmd != (int)Commands.End)
          MacroItemList.Add(macroItem);
      }
      while (cmd != (int)Commands.End);

      Description = "";
      char ch;
      do
      {
        // Each byte becomes one char and the terminating zero is consumed but not kept; bytes 'G',
        // 'o', 0 give "Go".
        ch = (char)b.ReadUInt8();
        if (ch != 0)
          Description += ch;
      }
      while (ch != 0);

      b.ReadPos = ptrStore;
    }
  }
}
