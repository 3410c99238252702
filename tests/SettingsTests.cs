/*
 * Checks the instrument settings page against a StandIn: the lists it fills for each model, that
 * Cancel sends nothing, that Apply writes every changed value, and that Reload shows values
 * changed inside the StandIn. A direct TemperatureUnits command round trip confirms that Get reads
 * the instrument rather than echoing the last Set.
 */
using System.Linq;
using System.Windows.Forms;
using InstrumentStandIn;
using Xunit;

namespace NameThisTool.Tests
{
    public class SettingsTests
    {
        [Fact]
        public void EveryListIsFilledChangesAreAppliedAndReloaded()
        {
            using (StandIn standIn = Helpers.StartStandIn("PCA3"))
            using (FormMain form = Helpers.ShowForm())
            {
                ComboBox fuel = Helpers.Get<ComboBox>(form, "comboBoxFuelSetting");
                ComboBox tempUnits = Helpers.Get<ComboBox>(form, "comboBoxSettingsTempUnits");
                ComboBox slot = Helpers.Get<ComboBox>(form, "comboBoxSettingsRunHoldFormatSlot");
                ComboBox slotItem = Helpers.Get<ComboBox>(form, "comboBoxSettingsRunHoldFormatItem");
                NumericUpDown noxReference = Helpers.Get<NumericUpDown>(form, "numericUpDownSettingsO2RefNOx");
                CheckBox noxMethod = Helpers.Get<CheckBox>(form, "checkBoxSettingsNOxMethod");
                Helpers.Click(form, "settingsToolStripMenuItem_Click");

                // For a PCA3 the page fills five fuels and two temperature units, and it selects
                // the values the StandIn starts with.
                Assert.Equal(new[] { "Natural Gas", "Oil #2", "Propane", "Coal", "Wood" }, fuel.Items.Cast<string>());
                Assert.Equal(new[] { "°C", "°F" }, tempUnits.Items.Cast<string>());
                Assert.Equal(1, Helpers.Get<ComboBox>(form, "comboBoxSettingsPressUnits").SelectedIndex);
                Assert.Equal(4, Helpers.Get<ComboBox>(form, "comboBoxCalRemPeriod").SelectedIndex);
                // There are six run/hold slots, and the item box shows the item of the selected
                // slot.
                Assert.Equal(6, slot.Items.Count);
                Assert.Equal("O2", slotItem.SelectedItem);
                Assert.Equal(3, noxReference.Value);
                Assert.True(Helpers.Get<CheckBox>(form, "checkBoxSettingsDateFormat").Checked);

                fuel.SelectedIndex = 2;
                tempUnits.SelectedIndex = 1;
                Helpers.Get<ComboBox>(form, "comboBoxSettingsInactivityTimeout").SelectedIndex = 2;
                noxReference.Value = 11;
                noxMethod.Checked = true;
                slot.SelectedIndex = 4;
                slotItem.SelectedIndex = 9;
                // Cancel discards the edits, so the StandIn's temperature units stay at 0.
                Helpers.Click(form, "buttonSettingsCancel_Click");
                Assert.Equal(0, standIn.state.settingValues[SettingCount.Enum.TempUnits]);

                // Reopening the page reloads it, so the edits are made again before Apply; the
                // inactivity timeout is left unchanged this time.
                Helpers.Click(form, "settingsToolStripMenuItem_Click");
                fuel.SelectedIndex = 2;
                tempUnits.SelectedIndex = 1;
                noxReference.Value = 11;
                noxMethod.Checked = true;
                slot.SelectedIndex = 4;
                slotItem.SelectedIndex = 9;
                Helpers.Click(form, "buttonSettingsApply_Click");
                // List position and stored fuel code differ: position 2, Propane, is written as 3,
                // and later code 6 reloads as Wood at position 4.
                Assert.Equal(3, standIn.state.settingValues[SettingCount.Enum.Fuel]);
                Assert.Equal(1, standIn.state.settingValues[SettingCount.Enum.TempUnits]);
                // The NOx O2 reference is kept as text at index 1, and the slot edit changes only
                // the fifth run/hold entry, to item 9.
                Assert.Equal("11", standIn.state.aO2References[1]);
                Assert.True(standIn.state.flags[USBMessage.CommandType.NOxMethod]);
                Assert.Equal(new byte[] { 1, 2, 3, 4, 9, 0 }, standIn.state.runHoldSlots);

                // A Get after a Set on the same command reads what the instrument holds.
                TemperatureUnits units = new TemperatureUnits();
                USBInterface link = Helpers.Get<Instrument>(form, "cInstrument").cUSBInterface;
                byte nUnits;
                Assert.True(units.Set(link, 0));
                // Changing the StandIn directly after the Set makes Get return 1, so the value
                // comes from the instrument and not from the earlier Set.
                standIn.state.settingValues[SettingCount.Enum.TempUnits] = 1;
                Assert.True(units.Get(link, out nUnits));
                Assert.Equal(1, nUnits);

                standIn.state.settingValues[SettingCount.Enum.Fuel] = 6;
                // Reload picks up the StandIn's fuel code 6 and temperature units 1.
                Helpers.Click(form, "buttonSettingsReload_Click");
                Assert.Equal("Wood", fuel.SelectedItem);
                Assert.Equal("°F", tempUnits.SelectedItem);
                // After Reload the item box shows O2 for the slot then selected; selecting slot 4
                // shows item 9, applied earlier, as Efficiency.
                Assert.Equal("O2", slotItem.SelectedItem);
                slot.SelectedIndex = 4;
                Assert.Equal("Efficiency", slotItem.SelectedItem);
            }
        }

        [Fact]
        public void SettingsTheInstrumentLacksAreHidden()
        {
            using (StandIn standIn = Helpers.StartStandIn("InsightPlus"))
            using (FormMain form = Helpers.ShowForm())
            {
                Helpers.Click(form, "settingsToolStripMenuItem_Click");
                // An InsightPlus gets its own six-fuel list and shows the CO O2 reference, while
                // the NOx reference and NOx method are hidden.
                Assert.Equal(new[] { "Natural Gas", "Oil #2", "Oil #4", "Oil #6", "Propane", "Kerosene" }, Helpers.Get<ComboBox>(form, "comboBoxFuelSetting").Items.Cast<string>());
                Assert.Equal("Oil #2", Helpers.Get<ComboBox>(form, "comboBoxFuelSetting").SelectedItem);
                Assert.True(Helpers.Get<NumericUpDown>(form, "numericUpDownSettingsO2RefCO").Visible);
                Assert.False(Helpers.Get<NumericUpDown>(form, "numericUpDownSettingsO2RefNOx").Visible);
                Assert.False(Helpers.Get<CheckBox>(form, "checkBoxSettingsNOxMethod").Visible);
            }
        }
    }
}
