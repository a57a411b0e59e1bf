/*
 * Extends the IR device settings with a six-element SEG array kept in the shared settings map
 * under "SEG". Only elements 0 and 1 are written to and read from XML. Elements 2 to 5 are zeroed
 * on each read and are filled at run time from the processor's segment replies. The defaults also
 * set PAT to RegionBits.BidirLR.
 */
using System.Xml;
using solrilin.locators.common.hardware;
using solrilin.locators.common.hardware.impl;


namespace solrilin.locators.lightning.hardware
{
    /* Lightning registers segment control levels and generates an event on 
     * segment transition or noticeable change in relative x,y position 
     * coordinate within the segment.
     */

    public class LightningDeviceSettings : IRDeviceSettings
    {

        public LightningDeviceSettings()
        {
            setDefaultValues();
            setOutOfSync(false);
        }


        /// <summary>
        /// Creates and stores a zeroed array on first use. Later calls and getObject("SEG")
        /// therefore return the same instance, and callers change it in place.
        /// </summary>
        public int[] getSeg()
        {
            if (DeviceSettingsImpl.Settings.ContainsKey("SEG"))
            {
                return (int[])DeviceSettingsImpl.Settings["SEG"];
            }
            else
            {
                int[] segVal = new int[6];
                segVal[0] = 0;
                segVal[1] = 0;
                segVal[2] = 0;
                segVal[3] = 0;
                segVal[4] = 0;
                segVal[5] = 0;
                DeviceSettingsImpl.Settings["SEG"] = segVal;
                return segVal;
            }

        }

        public override object getObject(string name)
        {
            if (name == "SEG")
            {
                // Reads the map directly; unlike getSeg, this does not create the entry. The
                // constructor's call to setDefaultValues creates it through getSeg.
                return DeviceSettingsImpl.Settings[name];
            }
            return base.getObject(name);
        }

        protected override bool readSetting(XmlReader reader)
        {

            if (reader.Name == "SEG")
            {
                int[] SEG = this.getSeg();
                int index = int.Parse(reader.GetAttribute("index"));
                reader.ReadToDescendant("value");
                int val = reader.ReadElementContentAsInt();
                // An index outside 0..1 is read but not stored. For example, index 3 with value 7
                // changes nothing except the zeroing below.
                if (index >= 0 && index < 2)
                {
                    SEG[index] = val;
                }
                SEG[2] = 0;
                SEG[3] = 0;
                SEG[4] = 0;
                SEG[5] = 0;
                reader.ReadEndElement();
                return true;
            }
            else
            {
                return base.readSetting(reader);
            }

        }

        protected override void writeSetting(XmlWriter writer, string setting)
        {

            if (setting == "SEG")
            {
                // Write SEG
                int[] SEG = this.getSeg();
                // Writes one SEG element per persisted index, each holding an index attribute and
                // a value child, which is the shape readSetting consumes.
                for (int i = 0; i < 2; i++)
                {
                    writer.WriteStartElement("SEG");
                    writer.WriteAttributeString("index", i.ToString());
                    writer.WriteElementString("value", SEG[i].ToString());
                    writer.WriteEndElement();
                }
            }
            else
            {
                base.writeSetting(writer, setting);
            }

        }

        protected override void setDefaultValues()
        {
            // The base defaults are set first; getSeg then returns the existing array or creates
            // one, and all six elements are zeroed either way.
            base.setDefaultValues();
            int[] SEG = getSeg();
            SEG[0] = 0;
            SEG[1] = 0;
            SEG[2] = 0;
            SEG[3] = 0;
            SEG[4] = 0;
            SEG[5] = 0;
            DeviceSettingsImpl.Settings["PAT"] = (int)RegionBits.BidirLR;
        }
    }
}
