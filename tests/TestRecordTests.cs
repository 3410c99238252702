/*
 * Turns saved measurement records into CSV lines through TestRecord: SaveHeader writes the column
 * names and Save appends one row. Load takes the record together with the chosen temperature,
 * pressure and pollution units. Each test reads the file back and finds cells by header name.
 */
using System.IO;
using System.Text;
using Xunit;

namespace NameThisTool.Tests
{
    public class TestRecordTests
    {
        [Fact]
        public void AEuropeanCombustionTestBecomesAHeaderAndOneRow()
        {
            SavedLogged.DerivedValuesPCA232bitEuropeSieg dv = new SavedLogged.DerivedValuesPCA232bitEuropeSieg();
            dv.nInstrumentType = 3;
            dv.eMeasurementMode = SavedLogged.MeasurementType.Combustion;
            dv.fO2 = 4.5f;
            dv.fCO = 40f;
            // Stack and air temperatures are Fahrenheit values; with Celsius chosen, 392 becomes
            // (392 − 32) × 5 / 9 = 200 in the row.
            dv.fTstack = 392f;
            dv.fTair = 68f;
            // A pressure of 0.1 appears as 25 with Pascals chosen.
            dv.fPressure = 0.1f;
            dv.FuelCoef.sName = "Oil 2";
            dv.FuelCoef.fCO2Max = 15.4f;
            dv.Timestamp = new USBCommand.RTC { nYear = 2026, nMonth = 3, nDayOfMonth = 9, nHour = 14, nMinute = 5, nSecond = 7 };
            // The test ID is 60 bytes: the first 20 hold the first text and the next 40 the
            // second, each padded with NUL bytes that the row drops.
            dv.TestID.aText = Encoding.ASCII.GetBytes("Boiler room".PadRight(20, '\0') + "Unit 4".PadRight(40, '\0'));
            string sFile = Path.GetTempFileName();

            TestRecord record = new TestRecord();
            record.Load(dv, TemperatureUnits.Enum.Celsius, PressureUnits.Enum.Pascals, PollutionUnits.Enum.PartsPerMillion,
                true, "PCA3-1", "Acme", true, true);
            Assert.True(record.SaveHeader(sFile));
            Assert.True(record.Save(sFile));

            string[] aLines = File.ReadAllLines(sFile, Encoding.Default);
            File.Delete(sFile);
            Assert.Equal(2, aLines.Length);
            string[] aHeader = aLines[0].Split(',');
            string[] aRow = aLines[1].Split(',');
            Assert.Equal(aHeader.Length, aRow.Length);
            // Cell finds a column by its header name, so the checks do not depend on column order.
            string Cell(string sColumn) => aRow[System.Array.IndexOf(aHeader, sColumn)];
            // Dates are written day first with two digits each, and numbers keep their padded
            // field widths, such as " 4.5" and "   40".
            Assert.Equal("09/03/2026", Cell("Date"));
            Assert.Equal("14:05:07", Cell("Time"));
            Assert.Equal("Boiler room", Cell("Test ID 1"));
            Assert.Equal("Unit 4", Cell("Test ID 2"));
            Assert.Equal("Oil 2", Cell("Fuel"));
            Assert.Equal(" 4.5", Cell("% O2"));
            Assert.Equal("   40", Cell("ppm CO"));
            Assert.Equal("  200", Cell("T Stk"));
            Assert.Equal("  25", Cell("Pressure"));
            Assert.Equal("Pa", Cell("Pressure Units"));
            Assert.Equal("15.4", Cell("CO2 Max (%)"));
            // A Sieg record reports JalnolixEquations as false.
            Assert.False(record.JalnolixEquations);
        }

        [Fact]
        public void A32BitUSCombustionTestKeepsItsCO()
        {
            SavedLogged.DerivedValuesPCA232bitZaltero dv = new SavedLogged.DerivedValuesPCA232bitZaltero();
            dv.eMeasurementMode = SavedLogged.MeasurementType.Combustion;
            dv.fCO = 40f;
            dv.FuelCoef.sName = "Oil 2";
            dv.Timestamp = new USBCommand.RTC { nYear = 2026, nMonth = 3, nDayOfMonth = 9 };
            dv.TestID.aText = new byte[60];
            string sFile = Path.GetTempFileName();

            TestRecord record = new TestRecord();
            // The cast to object makes the call use the Load overload that takes object, so the
            // record has to recognise the Zaltero type itself; the 60 zero bytes give empty test
            // IDs.
            record.Load((object)dv, TemperatureUnits.Enum.Celsius, PressureUnits.Enum.Pascals, PollutionUnits.Enum.PartsPerMillion, false, "", "", true, false);
            Assert.True(record.SaveHeader(sFile) && record.Save(sFile));

            string[] aLines = File.ReadAllLines(sFile, Encoding.Default);
            File.Delete(sFile);
            // CO keeps both its value and its five-character width.
            Assert.Equal("   40", aLines[1].Split(',')[System.Array.IndexOf(aLines[0].Split(','), "ppm CO")]);
        }
    }
}
