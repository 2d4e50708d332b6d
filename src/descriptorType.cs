namespace SyviRen
{
    /// <summary>
    /// USB descriptor type codes, as carried in the bDescriptorType field. The HID class code 0x21
    /// is listed before the endpoint code, out of numeric order.
    /// </summary>
    public class DescriptorType
    {
        public const byte USB_DEVICE_DESC_TYPE = 0x01; // bDescriptorType for a Device Descriptor.
        public const byte USB_CONFIG_DESC_TYPE = 0x02; // bDescriptorType for a Configuration Descriptor.
        public const byte USB_STRING_DESC_TYPE = 0x03; // bDescriptorType for a String Descriptor.
        public const byte USB_INTERFACE_DESC_TYPE = 0x04; // bDescriptorType for an Interface Descriptor.
        public const byte USB_HIDCLASS_DESC_TYPE = 0x21; // bDescriptorType for an Class HID Descriptor.
        public const byte USB_ENDPOINT_DESC_TYPE = 0x05; // bDescriptorType for an Endpoint Descriptor.
    } // public class DescriptorType

    class USBConst
    {
    }
} // namespace SyviRen
