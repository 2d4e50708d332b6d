/*
 * Serializes a nine-byte USB HID class descriptor into a Buffer at its write cursor. The fields go
 * out in order: the length, descriptor type, bcdHID 0x0110 little-endian, country code, number of
 * descriptors, report type 0x22 and the report length. WriteBuffer records the start address and
 * returns the fixed size.
 */
using System;

namespace SyviRen
{
    public class classDescriptor
    {
        public static int m_bLength = 9; 
        public int m_bDescriptorType = DescriptorType.USB_HIDCLASS_DESC_TYPE;
        public int m_bcdHID = 0x0110;
        public int m_bCountryCode;
        public int m_bNumDescriptors = 1;
        public int m_bDescriptorTypeClass = 0x22;
        public int m_wDescriptorLength;

        int m_Size;
        int m_StartAddr;
        public classDescriptor(int wReportDescriptorLength)
        {
            
            m_wDescriptorLength = wReportDescriptorLength;
        }
        public int WriteBuffer( Buffer b )
        {

            m_StartAddr = b.WritePos;
            m_Size = m_bLength ;


            // ADD SIZE
            b.WriteUInt8(m_bLength);
            b.WriteUInt8(m_bDescriptorType);
            b.WriteUInt16(m_bcdHID);

            b.WriteUInt8(m_bCountryCode);
            b.WriteUInt8(m_bNumDescriptors);
            b.WriteUInt8(m_bDescriptorTypeClass);
            b.WriteUInt16(m_wDescriptorLength);


            return m_Size;
        }
        public int WriteBuffer(int addr, Buffer b)
        {
            b.WritePos = addr;
            return WriteBuffer(b);
        }

    }
}
