/*
 * Unit tests of the sensors' raw-to-physical conversions and their inverses, the byte layout
 * DataFrame.Parse reads, linear calibration and its XML form, value extraction from a sensor data
 * collection, the duplicate check for unit lists, and unit type equality. The tests compute the
 * expected values from the raw counts.
 */
using System;
using System.IO;
using System.Xml.Linq;
using telmeren.SensorMat.DAQ;
using telmeren.SensorMat.Data;
using telmeren.SensorMat.Hardware.Calibration;
using telmeren.SensorMat.Hardware.Sensors;
using telmeren.SensorMat.Hardware.Units;
using Xunit;

namespace telmeren.SensorMat.Tests
{
    public class HardwareTests
    {
        static readonly Unit unit = new Unit("u1");

        [Fact]
        public void ShtSensorsConvertRawReadings()
        {
            var sht31 = new SHT31(unit, "a");
            var raw = new SensorRawData { ["temp"] = (ushort)26214, ["humd"] = (ushort)32768 };
            // 26214 and 32768 are about 40 and 50 percent of the 16-bit range, which gives roughly
            // 25 degrees and 50 percent humidity.
            double t = -45 + 175 * 26214 / 65535.0, rh = 100 * 32768 / 65535.0;
            // The last argument is the number of decimals both sides are rounded to before they
            // are compared.
            Assert.Equal(t, ((ISensorTemp)sht31).getValue(raw), 4);
            Assert.Equal(rh, ((ISensorRH)sht31).getValue(raw), 4);
            // The test derives the expected absolute humidity from t and rh, so the sensor has to
            // match this formula to three decimals.
            double ah = 216.7 * (rh / 100 * 6.112 * System.Math.Exp(17.62 * t / (243.12 + t))) / (273.15 + t);
            Assert.Equal(ah, ((ISensorAH)sht31).getValue(raw), 3);

            var sht15 = new SHT15(unit, "b");
            raw = new SensorRawData { ["temp"] = (ushort)6500, ["humd"] = (ushort)1000 };
            Assert.Equal(24.9, ((ISensorTemp)sht15).getValue(raw), 6);
            // The expected humidity for a raw count of 1000 is written as the sum of three terms.
            Assert.Equal(-2.0468 + 36.7 - 1.5955, ((ISensorRH)sht15).getValue(raw), 6);
        }

        [Fact]
        public void ShtSensorsConvertValuesBackToRawWithinACount()
        {
            foreach (SHT sensor in new SHT[] { new SHT11(unit, "a"), new SHT15(unit, "b"), new SHT31(unit, "c") })
            {
                var temp = (ISensorTemp)sensor;
                var rh = (ISensorRH)sensor;
                // ToRawValue has to invert getValue: the raw counts for 23.4 degrees and 61.7
                // percent must read back to within a tenth.
                var raw = new SensorRawData { ["temp"] = temp.ToRawValue(23.4), ["humd"] = rh.ToRawValue(61.7) };
                Assert.Equal(23.4, temp.getValue(raw), 1);
                Assert.InRange(rh.getValue(raw), 61.6, 61.8);
            }
        }

        [Fact]
        public void ShtReadingWithoutTemperatureOrHumidityThrows()
        {
            var sht = new SHT31(unit, "a");
            // A reading that lacks the key its quantity needs throws. AH needs both keys, so an
            // empty reading also throws.
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ISensorTemp)sht).getValue(new SensorRawData { ["humd"] = (ushort)1 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ISensorRH)new SHT11(unit, "b")).getValue(new SensorRawData { ["temp"] = (ushort)1 }));
            Assert.Throws<ArgumentOutOfRangeException>(() => ((ISensorAH)sht).getValue(new SensorRawData()));
        }

        [Fact]
        public void AccelerometerGivesEachAxisInG()
        {
            var acc = new Accelerometer(unit, "a");
            var bytes = new MemoryStream();
            var w = new BinaryWriter(bytes);
            // BinaryWriter writes the three axes as little-endian 16-bit values, x then y then z,
            // which is why a measurement returns 6 bytes.
            w.Write((short)8192); w.Write((short)-4096); w.Write((short)16384);
            Assert.Equal(6u, acc.getNumberOfReturnBytes(Hardware.Commands.Measure));

            var raw = acc.Parse(bytes.ToArray());
            // 16384 counts make 1 g, so 8192 gives 0.5 and -4096 gives -0.25.
            Assert.Equal(0.5, ((ISensorAccX)acc).getValue(raw));
            Assert.Equal(-0.25, ((ISensorAccY)acc).getValue(raw));
            Assert.Equal(1.0, ((ISensorAccZ)acc).getValue(raw));
            // Through plain ISensor, the sensor returns the magnitude of the three axes.
            Assert.Equal(System.Math.Sqrt(0.25 + 0.0625 + 1), ((ISensor)acc).getValue(raw), 9);
            Assert.True(double.IsNaN(((ISensorAccX)acc).getValue(null)));
        }

        [Fact]
        public void DataFrameParseReadsPresentAndAbsentSensors()
        {
            var master = new DAQMaster();
            master.DAQs.Add(new DAQ.DAQ { ID = "first" });
            var daq = new DAQ.DAQ { ID = "second" };
            SHT31 sht = new SHT31(unit, "sht");
            Accelerometer acc = new Accelerometer(unit, "acc");
            daq.Sensors.Add(sht);
            daq.Sensors.Add(acc);
            master.DAQs.Add(daq);
            var time = new DateTime(2026, 3, 4, 5, 6, 7);

            var bytes = new MemoryStream();
            var w = new BinaryWriter(bytes);
            // The frame starts with the DAQ's index in the master (1 for the second DAQ), followed
            // by the time as a binary long.
            w.Write((byte)1); w.Write(time.ToBinary());
            // Each sensor follows in list order as a presence flag and, if present, its data: for
            // the SHT31, temperature then humidity.
            w.Write(true); w.Write((ushort)1234); w.Write((ushort)4321);
            w.Write(false);

            var frame = Document.DataFrame.Parse(bytes.ToArray(), master);
            Assert.Same(daq, frame.DAQController);
            Assert.Equal(time, frame.TimeStamp);
            Assert.Equal((ushort)1234, frame.Data[sht]["temp"]);
            Assert.Equal((ushort)4321, frame.Data[sht]["humd"]);
            // An absent sensor's entry is null rather than missing.
            Assert.Null(frame.Data[acc]);
        }

        [Fact]
        public void LinearCalibrationProcessesAndRoundTripsThroughXml()
        {
            var linear = new Linear("s1", "RH") { Gain = 2, Offset = 0.5 };
            // 3 times the gain of 2, plus the offset of 0.5, gives 6.5.
            Assert.Equal(6.5, linear.ProcessValue(3));

            // Saved under a comma locale, loaded under a point locale.
            var thread = System.Threading.Thread.CurrentThread;
            var culture = thread.CurrentCulture;
            thread.CurrentCulture = new System.Globalization.CultureInfo("de-DE");
            XElement xml = linear.SaveToxXml();
            // Saving with a comma decimal separator and loading with a point gives the same
            // numbers only if the XML doesn't depend on the current culture. The earlier culture
            // is restored before the asserts.
            thread.CurrentCulture = new System.Globalization.CultureInfo("en-US");
            var loaded = Linear.LoadFromXml(xml);
            thread.CurrentCulture = culture;
            Assert.Equal(("s1", "RH", 2.0, 0.5), (loaded.SensorID, loaded.Quantity, loaded.Gain, loaded.Offset));

            xml.Attribute("gain").Remove();
            Assert.Throws<NullReferenceException>(() => Linear.LoadFromXml(xml));
        }

        [Fact]
        public void SensorDataCollectionExtractsEverySensorsValue()
        {
            var a = new Accelerometer(unit, "a");
            var b = new Accelerometer(unit, "b");
            var collection = new SensorDataCollection(new SensorList { a, b });
            collection[a] = new SensorRawData { ["accx"] = (short)0, ["accy"] = (short)0, ["accz"] = (short)16384 };
            collection[b] = new SensorRawData { ["accx"] = (short)-8192, ["accy"] = (short)0, ["accz"] = (short)0 };

            // Through ISensor each accelerometer gives its magnitude.
            SensorValues values = collection.ExtractData(a);
            Assert.Equal(1.0, values["a"]);
            // a lies fully on z with 16384 counts, so its magnitude is 1.0; b has -8192 on x, so
            // its magnitude is 0.5. The values are keyed by sensor ID.
            Assert.Equal(0.5, values["b"]);
        }

        [Fact]
        public void RawDataOfUnitsRejectsAUnitListedTwice()
        {
            var other = new Unit("u2");
            Assert.Equal(2, new RawData_Units(new UnitList { unit, other }).Count);
            // Listing the same unit twice throws ArgumentException, while two distinct units give
            // a count of 2.
            Assert.Throws<ArgumentException>(() => new RawData_Units(new UnitList { unit, other, unit }));
        }

        [Fact]
        public void UnitTypesEqualByNameHashAlike()
        {
            var upper = new UnitType(typeof(SensorBoard));
            var lower = new UnitType(typeof(Lower.sensorboard));
            // Type names that differ only in case and namespace give equal UnitTypes with equal
            // hash codes; a different name does not.
            Assert.Equal(upper, lower);
            Assert.Equal(upper.GetHashCode(), lower.GetHashCode());
            Assert.NotEqual(upper, new UnitType(typeof(Unit)));
        }
    }

    /// <summary>
    /// Gives UnitType a type name to compare with Lower.sensorboard.
    /// </summary>
    class SensorBoard { }
}

namespace Lower
{
    class sensorboard { }
}
