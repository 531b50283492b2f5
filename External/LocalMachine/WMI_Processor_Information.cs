/*
 * Reads the processor id from WMI (Win32_Processor, ProcessorId).
 */
using System.Management;

namespace External.LocalMachine
{
    public static class WMI_Processor_Information
    {
        public static string GetCpuId()
        {
            string sCpuId = string.Empty;
            using (ManagementObjectSearcher searcher = new ManagementObjectSearcher("SELECT ProcessorId FROM Win32_Processor"))
            {
                foreach (ManagementObject mo in searcher.Get())
                {
                    if (mo["ProcessorId"] != null)
                    {
                        sCpuId = mo["ProcessorId"].ToString();
                        break;
                    }
                }
            }
            return sCpuId;
        }
    }
}
