using System;
using System.Runtime.InteropServices;
using System.Text;

namespace NameThisTool
{
    /// <summary>
    /// Requests one stored or logged test record from the instrument and decodes the reply into the
    /// record layout that matches the model class and firmware version.
    /// </summary>
    public class SavedLogged : USBCommand
    {
        #region Type Definitions
        /// <summary>
        /// Packed with no padding, so the request is the 4-byte record number followed by a single
        /// flag byte.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct RequestStruct
        {
            public uint nRecordNumber;
            /// <summary>
            /// Marshalled as one byte so the request is exactly 5 bytes long.
            /// </summary>
            [MarshalAs(UnmanagedType.U1)]
            public bool bSaved;
        }
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ResponseStruct
        {
            public byte nLoggedDataVersion;
            /// <summary>
            /// A SizeConst of 1 only sizes the fixed part of the reply. The full record bytes are
            /// written into aSavedLogged through the VariableSizeArray setter.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 1)]
            public byte[] aSavedLogged;
        }

        /// <summary>
        /// Numbering starts at 1, so the following members are 2 to 5 in the order listed.
        /// </summary>
        public enum DerivedInstrumentType : byte
        {
            SL_INSTTYPE_PCA2 = 1,
            SL_INSTTYPE_FPRO,
            SL_INSTTYPE_PCA3,
            SL_INSTTYPE_JUP_TECH,
            SL_INSTTYPE_JUP_PLUS
        };

        public enum MeasurementType : byte
        {
            Combustion = 0,
            Pressure = 1,
            Temperature = 2,
            PressureAndTemp = 3,		// Pressure and temperature
            PressureLetBy = 4,			// Gas Pressure and Letby
            PressureTightness = 5,		// Gas Pressure Tightness
            AmbientCO = 6,				// Ambient CO
            /// <summary>
            /// Count is the number of real modes, not a mode of its own. It equals the number of
            /// members before it.
            /// </summary>
            Count = 7
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ValueStatus_T
        {
            public Single fValue;
            public Measurement.ReadingStatus eStatus;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct FlagStatus_T
        {
            [MarshalAs(UnmanagedType.U1)]
            public bool bValue;
            public Measurement.ReadingStatus eStatus;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct LeakTestRecord_T
        {
            public ValueStatus_T StartPre;		// Starting pressure                     Pa
            public ValueStatus_T DeltaPre;		// Change in pressure                    Pa
            public Byte nTestTime;				// Length of pressure decay test         mn
        }

        public const int AMBIENT_CO_LOG_COUNT = 16;
        /// <summary>
        /// The constant also supplies the 16-bit shift in the BoilerTemp getters below. Changing it
        /// would change how the boiler temperature halves are joined.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct AmbientCORecord_T
        {
            /// <summary>
            /// Must stay equal to AMBIENT_CO_LOG_COUNT. The literal is used because attribute
            /// arguments take constants written at the point of use.
            /// </summary>
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 16)]
            public ValueStatus_T[] aCOLog;
            public ValueStatus_T COMax;
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CombustionRecordZaltero_T
        {
            public FuelZaltero FuelCoef;

            public ValueStatus_T Eff;			// Efficiency                 %       
            public ValueStatus_T CO2;			// Carbon dioxide             %vol    
            public ValueStatus_T EA;			// Excess air                 %       
        }

        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CombustionRecordSieg_T
        {
            public FuelSieg FuelCoef;

            public ValueStatus_T BoilerTemp;       // Boiler temperature
            public ValueStatus_T SmokeAverage;
            public FlagStatus_T OilDerivative;
            [MarshalAs(UnmanagedType.U1)]
            public bool bCO2MaxOverride;
    

            public ValueStatus_T Lambda;          // Lambda:                    
            public ValueStatus_T CO2;             // Carbioxide:                % 
            public ValueStatus_T Eta;             // Efficiency:                % 
            public ValueStatus_T CORefToCO2;      // CO Ref to CO2:             mg/m3  
            public ValueStatus_T QA;              // Average q:                 % 
        }

        /// <summary>
        /// An overlay over 82 raw bytes. Zaltero and Sieg read the same bytes as two different
        /// layouts, and the caller must know which one applies.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct CombustionRecord_T
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 82)]
            Byte[] aBuffer;

            public CombustionRecordZaltero_T Zaltero
            {
                // Each access copies the buffer into a new struct. Changes made to the returned
                // value are never written back to aBuffer.
                get { return ReadStruct<CombustionRecordZaltero_T>(aBuffer); }
            }

            public CombustionRecordSieg_T Sieg
            {
                get { return ReadStruct<CombustionRecordSieg_T>(aBuffer); }
            }
        }

        /// <summary>
        /// An overlay over 85 raw bytes. Which view is valid depends on the measurement mode, which
        /// is stored outside this struct.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct Record_T
        {
            [MarshalAs(UnmanagedType.ByValArray, SizeConst = 85)]
            private Byte[] aBuffer;

            public CombustionRecord_T Combustion
            {
                get { return ReadStruct<CombustionRecord_T>(aBuffer); }
            }

            public LeakTestRecord_T LeakTest
            {
                get { return ReadStruct<LeakTestRecord_T>(aBuffer); }
            }

            public AmbientCORecord_T AmbientCO
            {
                get { return ReadStruct<AmbientCORecord_T>(aBuffer); }
            }
        }
        
        /// <summary>
        /// Packs three 3-bit status fields into the low 9 bits. For example, nVal 0x0053 gives Eff
        /// 3, CO2 2 and EA 1.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct ZalteroOutStatus
        {
            UInt16	nVal;

            public Measurement.ReadingStatus EffStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x7)         )); }
            }
            public Measurement.ReadingStatus CO2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x38)      >> 3 )); }
            }
            public Measurement.ReadingStatus EAStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x1C0)     >> 6 )); }
            }
        }

        /// <summary>
        /// Packs 3-bit status fields into a 64-bit word. The layout is not contiguous: bit 15 is
        /// skipped before Pressure (16-18), bit 31 before NO_O2 (32-34), and bit 47 before VBatt
        /// (48-50). Take any new field's position from the instrument layout, not from the gaps.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DerivedStatus
        {
            UInt64 nVal;

            /// <summary>
            /// Masking before shifting keeps each result within 0-7, so the cast to ReadingStatus
            /// only ever sees those values.
            /// </summary>
            public Measurement.ReadingStatus O2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x7)            )); }
            }
            public Measurement.ReadingStatus COStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x38)        >> 3 )); }
            }
            public Measurement.ReadingStatus TAirStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x1C0)       >> 6 )); }
            }
            public Measurement.ReadingStatus TStackStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0xE00)       >> 9 )); }
            }
            public Measurement.ReadingStatus DeltaTStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x7000)      >> 12)); }
            }
            public Measurement.ReadingStatus PressureStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x70000)     >> 16)); }
            }
            public Measurement.ReadingStatus NOTempStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x380000)    >> 19)); }
            }
            public Measurement.ReadingStatus NOStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x1C00000)   >> 22)); }
            }
            public Measurement.ReadingStatus NO2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0xE000000)   >> 25)); }
            }
            public Measurement.ReadingStatus SO2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x70000000)  >> 28)); }
            }
            /// <summary>
            /// The mask is wider than 32 bits, so it is a long literal, and the shift by 32 works
            /// on the full 64-bit value.
            /// </summary>
            public Measurement.ReadingStatus NO_O2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x700000000) >> 32)); }
            }
            public Measurement.ReadingStatus NO2_O2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x3800000000) >> 35)); }
            }
            public Measurement.ReadingStatus NOx_O2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x1C000000000)   >> 38)); }
            }
            public Measurement.ReadingStatus SO2_O2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0xE0000000000)  >> 41)); }
            }
            public Measurement.ReadingStatus CO_O2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x700000000000) >> 44)); }
            }
            public Measurement.ReadingStatus VBattStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x7000000000000) >> 48)); }
            }

            public Measurement.ReadingStatus IPumpStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x38000000000000) >> 51)); }
            }
            public Measurement.ReadingStatus BoilerTemperatureStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x1C0000000000000) >> 54)); }
            }
        }

        /// <summary>
        /// A 32-bit variant for the Midano-style layouts. It has no NOx or SO2 fields, so CO_O2
        /// moves down to bits 19-21 and VBatt to bits 22-24.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DerivedStatusMidano
        {
            UInt32 nVal;

            public Measurement.ReadingStatus O2Status
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x7))); }
            }
            public Measurement.ReadingStatus COStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x38) >> 3)); }
            }
            public Measurement.ReadingStatus TAirStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x1C0) >> 6)); }
            }
            public Measurement.ReadingStatus TStackStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0xE00) >> 9)); }
            }
            public Measurement.ReadingStatus DeltaTStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x7000) >> 12)); }
            }
            public Measurement.ReadingStatus PressureStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x70000) >> 16)); }
            }
            public Measurement.ReadingStatus CO_O2Status
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x380000) >> 19)); }
            }
            public Measurement.ReadingStatus VBattStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0x1C00000) >> 22)); }
            }

            public Measurement.ReadingStatus BoilerTemperatureStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nVal & 0xE000000) >> 25)); }
            }
        }

        /// <summary>
        /// Size = 24 fixes the size at 24 bytes: three floats (12), a 2-byte status, and two filler
        /// floats, padded up to the fixed size. The filler keeps this output the same size as
        /// SiegertCombustEqnOutput.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24, Pack = 1)]
        public struct ZalteroCombustEqnOutput
        {
            public Single fEff;                 // 				%
            public Single fCO2;                 //				%
            public Single fEA;                  // 				%

            public SavedLogged.ZalteroOutStatus Status;

            /// <summary>
            /// Filler only. Keeping it preserves the offsets of every field that follows this
            /// struct in the enclosing records.
            /// </summary>
            private Single fDummy1;
            private Single fDummy2;
        }

        /// <summary>
        /// Pack = 4 and Size = 24 together give five floats (20 bytes) plus a 2-byte status, padded
        /// to 24 bytes.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Size = 24, Pack = 4)]
        public struct SiegertCombustEqnOutput
        {
            public Single fLambda;
            public Single fCO2;                 // 				%
            public Single fEta;                 //               %
            public Single fCORefToCO2;          // 				mg/m3
            public Single fQA;                  //               %

            public SavedLogged.SiegertOutStatus Status;
        }

        /// <summary>
        /// Five 3-bit fields in bits 0-14. For example, nVal 0x1000 reads QAStatus 1 and every
        /// other status 0.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct SiegertOutStatus
        {
            UInt16	nVal;

            public Measurement.ReadingStatus LambdaStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x7)       )); }
            }
            public Measurement.ReadingStatus CO2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x38)    >> 3 )); }
            }
            public Measurement.ReadingStatus EtaStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x1C0)   >> 6 )); }
            }
            public Measurement.ReadingStatus CORefToCO2Status
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0xE00)   >> 9 )); }
            }
            public Measurement.ReadingStatus QAStatus
            {
                get { return ((Measurement.ReadingStatus)	(Byte)((nVal & 0x7000)  >> 12)); }
            }
        }

        /// <summary>
        /// Pack = 4 pads fields to 4-byte boundaries. The named nDummy fields stand where that
        /// alignment needs explicit bytes, so removing or reordering one shifts every field after
        /// it.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesPCA232bitSieg
        {
            // Real time data
            public Single fO2;               // O2  :                %
            public Single fCO;               // CO  :                mg/m3  
            public Single fTair;             // Tair:                °C    
            public Single fTstack;           // Tx  :                °C    
            public Single fDeltaT;           // Delta T:             °C    
            public Single fPressure;         // Pressure pascal      Pa     
            // 
            public Single fNOTemp;           // NO Temperature:      °C      
            public Single fNO2;              // NO2 :                mg/m3        
            public Single fNO;               // NO  :                mg/m3    
            public Single fSO2;              // SO2 :                mg/m3    
            public Single fNO_O2;            // NO @ O2ref          mg/m3  
            public Single fNO2_O2;           // NO2 @ O2ref         mg/m3  
            public Single fNOX_O2;           // NOx @ O2ref         mg/m3  
            public Single fSO2_O2;           // SO2 @ O2ref         mg/m3  
            public Single fCO_O2;            // CO @ O2ref          mg/m3  
            public Single fVBatt;            // Battery voltage     V     
            public Single fIPump;            // IPump               nA    

            public SavedLogged.DerivedStatus Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            /// <summary>
            ///  0 => NONE
            ///  1 => 5%
            ///  2 => 11%
            ///  3 => 18%
            /// </summary>
            public Byte nNOxO2Ref;                   // NO, NO2, NOX @ O2 per regulations
            /// <summary>
            ///  0 => NONE
            ///  1 => 5%
            ///  2 => 11%
            ///  3 => 18%
            /// </summary>
            public Byte nSO2O2Ref;                   // SO2 @ O2 per regulations
            /// <summary>
            ///  0 => NONE
            ///  1 => 5%
            ///  2 => 11%
            ///  3 => 18%
            /// </summary>
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            /// <summary>
            /// Two filler bytes after the five 1-byte fields before it, so that FuelCoef starts
            /// where the instrument stores it.
            /// </summary>
            private UInt16 nDummy;

            public FuelSiegPadded FuelCoef;			// Fuel coefficients
            public Byte nFuelIndex;                   // Index of current coeffs

            public SavedLogged.SiegertCombustEqnOutput CombustEqnOutputs;
            /// <summary>
            /// Filler. Together with nDummy3 it holds the firmware layout for the fields that
            /// follow.
            /// </summary>
            private UInt16 nDummy2;               

            /// <summary>
            ///  0 => Normal reading
            ///  1 => Time lag
            ///  2 => Temperature compensation
            /// </summary>
            public Byte nDeltaTType;                // Our Delta T method, normal, time lag, or temperature comp
            /// <summary>
            ///  0 => Normal reading
            ///  1 => Pressure Compensation Method
            /// </summary>
            public Byte nPressureType;               // Our Pressure method
            private UInt16 nDummy3;

            public IDText           TestID;
            public RTC               Timestamp;
        }

        /// <summary>
        /// Same prefix as the V1.00 layout, but with the nDummy slots reused: boiler temperature is
        /// split into two 16-bit halves, and smoke and oil-derivative data are added.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesPCA232bitEuropeSieg
        {
            // Real time data
            public  Single fO2;               // O2  :                %
            public  Single fCO;               // CO  :                mg/m3  
            public  Single fTair;             // Tair:                °C    
            public  Single fTstack;           // Tx  :                °C    
            public  Single fDeltaT;           // Delta T:             °C    
            public  Single fPressure;         // Pressure pascal      Pa     
            // 
            public  Single fNOTemp;           // NO Temperature:      °C      
            public  Single fNO2;              // NO2 :                mg/m3        
            public  Single fNO;               // NO  :                mg/m3    
            public  Single fSO2;              // SO2 :                mg/m3    
            public  Single fNO_O2;            // NO @ O2ref          mg/m3  
            public  Single fNO2_O2;           // NO2 @ O2ref         mg/m3  
            public  Single fNOX_O2;           // NOx @ O2ref         mg/m3  
            public  Single fSO2_O2;           // SO2 @ O2ref         mg/m3  
            public  Single fCO_O2;            // CO @ O2ref          mg/m3  
            public  Single fVBatt;            // Battery voltage     V      
            public  Single fIPump;            // IPump               nA    

            public SavedLogged.DerivedStatus Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            public Byte nNOxO2Ref;                   // NO, NO2, NOX @ O2 per regulations
            public Byte nSO2O2Ref;                   // SO2 @ O2 per regulations
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            /// <summary>
            /// Upper 16 bits of the IEEE single-precision boiler temperature. The lower half is
            /// stored later, in nLowHalfBoilerTemp.
            /// </summary>
            public UInt16 nHighHalfBoilerTemp;

            public FuelSiegPadded FuelCoef;			// Fuel coefficients
            public Byte nFuelIndex;                   // Index of current coeffs

            public Byte nSmokeAverage;
            public UInt16 nLowHalfBoilerTemp;

            public SavedLogged.SiegertCombustEqnOutput CombustEqnOutputs;

            public Byte nDeltaTType;               // Our Delta T method, normal, time lag, or temperature comp
            public Byte nPressureType;               // Our Pressure method

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bOilDerivative;

            public Byte nPCA2RecordVersion;
            public IDText TestID;
            public RTC Timestamp;

            /// <summary>
            /// Two 3-bit status fields: bits 0-2 for smoke and bits 3-5 for the oil derivative.
            /// </summary>
            public Byte nSmokeAndOilDerivStatus;

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bEstimateNOx;
            public Byte nSpare10;
            public Byte nInstrumentType;

            /// <summary>
            /// Rebuilds the float from its two halves. For example, high 0x4248 and low 0x0000 give
            /// bits 0x42480000, which is 50.0. Shifting by the 16 held in AMBIENT_CO_LOG_COUNT puts
            /// the high half in bits 16-31.
            /// </summary>
            public Single BoilerTemp
            {
                get
                {
                    Byte[] byBoilerTemp = new Byte[4];
                    // The cast to uint keeps the combined bit pattern unchanged before it is
                    // reinterpreted as a float in host byte order.
                    byBoilerTemp = BitConverter.GetBytes((uint)((nHighHalfBoilerTemp << AMBIENT_CO_LOG_COUNT) | nLowHalfBoilerTemp));
                    return (BitConverter.ToSingle(byBoilerTemp, 0));
                }
            }

            public Measurement.ReadingStatus SmokeStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)(nSmokeAndOilDerivStatus & 0x7)); }
            }
            public Measurement.ReadingStatus OilDeriveStatus
            {
                // Shifting before masking pulls out bits 3-5. For example, 0x1A gives 3 here and 2
                // for SmokeStatus.
                get { return ((Measurement.ReadingStatus)(Byte)((nSmokeAndOilDerivStatus >> 3) & 0x7)); }
            }
        }

        /// <summary>
        /// The Zaltero counterpart of the Europe Sieg layout. It differs in its fuel coefficients and
        /// combustion outputs, and has no BoilerTemp helper.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesPCA232bitEuropeZaltero
        {
            // Real time data
            public Single fO2;               // O2  :                %
            public Single fCO;               // CO  :                mg/m3  
            public Single fTair;             // Tair:                °C    
            public Single fTstack;           // Tx  :                °C    
            public Single fDeltaT;           // Delta T:             °C    
            public Single fPressure;         // Pressure pascal      Pa     
            // 
            public Single fNOTemp;           // NO Temperature:      °C      
            public Single fNO2;              // NO2 :                mg/m3        
            public Single fNO;               // NO  :                mg/m3    
            public Single fSO2;              // SO2 :                mg/m3    
            public Single fNO_O2;            // NO @ O2ref          mg/m3  
            public Single fNO2_O2;           // NO2 @ O2ref         mg/m3  
            public Single fNOX_O2;           // NOx @ O2ref         mg/m3  
            public Single fSO2_O2;           // SO2 @ O2ref         mg/m3  
            public Single fCO_O2;            // CO @ O2ref          mg/m3  
            public Single fVBatt;            // Battery voltage     V      
            public Single fIPump;            // IPump               nA    

            public SavedLogged.DerivedStatus Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            public Byte nNOxO2Ref;                   // NO, NO2, NOX @ O2 per regulations
            public Byte nSO2O2Ref;                   // SO2 @ O2 per regulations
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            public UInt16 nHighHalfBoilerTemp;

            public FuelZaltero FuelCoef;          // Fuel coefficients	(packed structure - 42 bytes)
            public Byte nFuelIndex;

            public Byte nSmokeAverage;
            public UInt16 nLowHalfBoilerTemp;

            public SavedLogged.ZalteroCombustEqnOutput CombustEqnOutputs;

            public Byte nDeltaTType;           // Our Delta T method, normal, time lag, or temperature comp
            public Byte nPressureType;           // Our Pressure method

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bOilDerivative;

            public Byte nPCA2RecordVersion;
            public IDText TestID;
            public RTC Timestamp;

            public Byte nSmokeAndOilDerivStatus;

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bEstimateNOx;
            public Byte nSpare10;
            public Byte nInstrumentType;
        }

        /// <summary>
        /// The Zaltero counterpart of the V1.00 Sieg layout, selected when byte 81 of the reply is
        /// non-zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesPCA232bitZaltero
        {
            // Real time data
            public Single fO2;               // O2  :                %
            public Single fCO;               // CO  :                mg/m3  
            public Single fTair;             // Tair:                °C    
            public Single fTstack;           // Tx  :                °C    
            public Single fDeltaT;           // Delta T:             °C    
            public Single fPressure;         // Pressure pascal      Pa     
            // 
            public Single fNOTemp;           // NO Temperature:      °C      
            public Single fNO2;              // NO2 :                mg/m3        
            public Single fNO;               // NO  :                mg/m3    
            public Single fSO2;              // SO2 :                mg/m3    
            public Single fNO_O2;            // NO @ O2ref          mg/m3  
            public Single fNO2_O2;           // NO2 @ O2ref         mg/m3  
            public Single fNOX_O2;           // NOx @ O2ref         mg/m3  
            public Single fSO2_O2;           // SO2 @ O2ref         mg/m3  
            public Single fCO_O2;            // CO @ O2ref          mg/m3  
            public Single fVBatt;            // Battery voltage     V      
            public Single fIPump;            // IPump               nA    


            public SavedLogged.DerivedStatus Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            public Byte nNOxO2Ref;                   // NO, NO2, NOX @ O2 per regulations
            public Byte nSO2O2Ref;                   // SO2 @ O2 per regulations
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            private UInt16 nDummy;

            public FuelZaltero FuelCoef;          // Fuel coefficients	(packed structure - 42 bytes)
            public Byte nFuelIndex;

            public SavedLogged.ZalteroCombustEqnOutput CombustEqnOutputs;
            private UInt16 nDummy2;

            public Byte nDeltaTType;           // Our Delta T method, normal, time lag, or temperature comp
            public Byte nPressureType;           // Our Pressure method
            private UInt16 nDummy3;

            public IDText TestID;
            public RTC Timestamp;

        }

        /// <summary>
        /// In this family the instrument type byte comes first. Under Pack = 4, fO2 therefore
        /// starts at offset 4.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesMidanoSieg
        {
            public Byte nInstrumentType;
            // Real time data
            public Single fO2;               // O2  :                %
            public Single fCO;               // CO  :                mg/m3  
            public Single fTair;             // Tair:                °C    
            public Single fTstack;           // Tx  :                °C    
            public Single fDeltaT;           // Delta T:             °C    
            public Single fPressure;         // Pressure pascal      Pa     
            // 
            public Single fCO_O2;            // CO @ O2ref          mg/m3  
            public Single fVBatt;            // Battery voltage     V      

            public SavedLogged.DerivedStatusMidano Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            public UInt16 nHighHalfBoilerTemp;
            /// <summary>
            /// Filler after the split boiler-temperature high half, keeping FuelCoef at its
            /// expected offset.
            /// </summary>
            private UInt16 nDummy;

            public FuelSiegPadded FuelCoef;			// Fuel coefficients
            public Byte nFuelIndex;                   // Index of current coeffs

            public Byte nSmokeAverage;
            public UInt16 nLowHalfBoilerTemp;

            public SavedLogged.SiegertCombustEqnOutput CombustEqnOutputs;

            public Byte nDeltaTType;					// Our Delta T method, normal, time lag, or temperature comp
            public Byte nPressureType;				// Our Pressure method

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bOilDerivative;

            public IDText TestID;
            public RTC Timestamp;

            public Byte nSmokeAndOilDerivStatus;

            public Single BoilerTemp
            {
                get
                {
                    Byte[] byBoilerTemp = new Byte[4];
                    byBoilerTemp = BitConverter.GetBytes((uint)((nHighHalfBoilerTemp << AMBIENT_CO_LOG_COUNT) | nLowHalfBoilerTemp));
                    return (BitConverter.ToSingle(byBoilerTemp, 0));
                }
            }

            public Measurement.ReadingStatus SmokeStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)(nSmokeAndOilDerivStatus & 0x7)); }
            }
            public Measurement.ReadingStatus OilDeriveStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nSmokeAndOilDerivStatus >> 3) & 0x7)); }
            }
        }

        /// <summary>
        /// Extends the Midano Sieg layout with leak-test fields at the end. Used only for
        /// InsightPlus on firmware "V1.00" when byte 43 is zero.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesInsightPlusSieg
        {
            public Byte nInstrumentType;
            // Real time data
            public Single fO2;               // O2  :                %
            public Single fCO;               // CO  :                mg/m3  
            public Single fTair;             // Tair:                °C    
            public Single fTstack;           // Tx  :                °C    
            public Single fDeltaT;           // Delta T:             °C    
            public Single fPressure;         // Pressure pascal      Pa     
            public Single fCO_O2;            // CO @ O2ref          mg/m3  
            public Single fVBatt;            // Battery voltage     V      

            public SavedLogged.DerivedStatusMidano Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            public UInt16 nHighHalfBoilerTemp;
            private UInt16 nDummy;

            public FuelSiegPadded FuelCoef;			// Fuel coefficients
            public Byte nFuelIndex;                   // Index of current coeffs

            public Byte nSmokeAverage;
            public UInt16 nLowHalfBoilerTemp;

            public SavedLogged.SiegertCombustEqnOutput CombustEqnOutputs;

            public Byte nDeltaTType;					// Our Delta T method, normal, time lag, or temperature comp
            public Byte nPressureType;				// Our Pressure method

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bOilDerivative;

            public IDText TestID;
            public RTC Timestamp;

            public Byte nSmokeAndOilDerivStatus;

            public Single fStartPre;                // Starting pressure                     Pa
            /// <summary>
            /// A single byte holding the whole status, unlike the packed 3-bit fields.
            /// PreStartStatus casts it directly, with no mask.
            /// </summary>
            public Byte nPreStartStatus;
            public Single fDeltaPre;                // Change in pressure                    Pa
            public Byte nPreDeltaStatus;
            public Byte nTestTime;                  // Length of pressure decay test         mn

            public Single BoilerTemp
            {
                get
                {
                    Byte[] byBoilerTemp = BitConverter.GetBytes((uint)((nHighHalfBoilerTemp << AMBIENT_CO_LOG_COUNT) | nLowHalfBoilerTemp));
                    return (BitConverter.ToSingle(byBoilerTemp, 0));
                }
            }

            public Measurement.ReadingStatus SmokeStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)(nSmokeAndOilDerivStatus & 0x7)); }
            }
            public Measurement.ReadingStatus OilDeriveStatus
            {
                get { return ((Measurement.ReadingStatus)(Byte)((nSmokeAndOilDerivStatus >> 3) & 0x7)); }
            }
            public Measurement.ReadingStatus PreStartStatus
            {
                get { return ((Measurement.ReadingStatus)nPreStartStatus); }
            }
            public Measurement.ReadingStatus PreDeltaStatus
            {
                get { return ((Measurement.ReadingStatus)nPreDeltaStatus); }
            }
        }

        /// <summary>
        /// Also chosen for InsightPlus "V1.00" when byte 43 is non-zero, so it must also match that
        /// instrument's Zaltero records.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 4)]
        public struct DerivedValuesMidanoZaltero
        {
            public Byte nInstrumentType;
            // Real time data
            public Single fO2;               // O2  :                %
            public Single fCO;               // CO  :                mg/m3  
            public Single fTair;             // Tair:                °C    
            public Single fTstack;           // Tx  :                °C    
            public Single fDeltaT;           // Delta T:             °C    
            public Single fPressure;         // Pressure pascal      Pa     
            public Single fCO_O2;            // CO @ O2ref          mg/m3  
            public Single fVBatt;            // Battery voltage     V      

            public SavedLogged.DerivedStatusMidano Status;
            public SavedLogged.MeasurementType eMeasurementMode;
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;
            public Byte nCOO2Ref;                    // CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;
            public UInt16 nHighHalfBoilerTemp;
            private UInt16 nDummy;

            public FuelZaltero FuelCoef;			// Fuel coefficients	(packed structure - 42 bytes)
            public Byte nFuelIndex;                   // Index of current coeffs

            public Byte nSmokeAverage;
            public UInt16 nLowHalfBoilerTemp;

            public ZalteroCombustEqnOutput CombustEqnOutputs;

            public Byte nDeltaTType;					// Our Delta T method, normal, time lag, or temperature comp
            public Byte nPressureType;				// Our Pressure method

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bOilDerivative;

            public IDText TestID;
            public RTC Timestamp;

            public Byte nSmokeAndOilDerivStatus;
        }

        /// <summary>
        /// Pack = 1 with each value paired to its own status, unlike the older layouts that keep
        /// statuses in one packed word. Used for InsightPlus on any firmware other than "V1.00".
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack = 1)]
        public struct DerivedValuesInsightPlus
        {
            // Real time data age 1 - 261 bytes
            public Byte nInstrumentType;	// Byte

            public IDText TestID; // Char[21]
            public RTC Timestamp; // 5 Bytes

            public MeasurementType eMeasurementMode;
            public ValueStatus_T O2;				// O2			: %
            public ValueStatus_T CO;				// CO			: mg/m3
            public ValueStatus_T Tair;				// Tair			: °C
            public ValueStatus_T Tstack;			// Tx			: °C
            public ValueStatus_T DeltaT;			// Delta T		: °C
            public ValueStatus_T Pressure;			// Pressure		: Pa
            public ValueStatus_T CO_O2;				// CO @ O2ref   : mg/m3
            public ValueStatus_T VBus;				// Bus voltage  : V

            public Byte nDeltaTType;			// Our Delta T method, normal, time lag, dynamic time lag, or temperature comp
            public Byte nPressureType;			// Our Pressure method

            [MarshalAs(UnmanagedType.U1)]
            public Boolean bAirFromTComp;

            public Byte nCOO2Ref;				// CO @ O2 per regulations
            [MarshalAs(UnmanagedType.U1)]
            public Boolean bJalnolixEquations;

            public Byte nFuelIndex;

            /// <summary>
            /// The mode-dependent tail. Read it through Record.Combustion, LeakTest or AmbientCO
            /// according to eMeasurementMode.
            /// </summary>
            public Record_T Record;
        }

        /// <summary>
        /// The fixed byte layout of the 8-bit PCA2. Strings are fixed 21-character fields that the
        /// marshaller converts to managed strings.
        /// </summary>
        [StructLayout(LayoutKind.Sequential, Pack=1)]
        public struct DerivedValuesPCA28bit
        {
            public Byte CheckSum;
            public Byte Status;

            public Byte Seconds;
            public Byte Minutes;
            public Byte Hours;
            public Byte Day;
            public Byte Month;
            public Byte Year;

            public Byte Language;
            public Byte CombustIndex;
            public Byte CO_O2ref;                    // CO @ O2 per regulations
            public Byte NOX_O2ref;                   // NO, NO2, NOX @ O2 per regulations
            public Byte SO2_O2ref;                   // SO2 @ O2 per regulations
            public Byte UnitPollution;
            public Byte UnitPressure;
            public Byte UnitTemp;
            public Byte UnitRatio;

            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string ID1;			// Char[21]
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string ID2;			// Char[21]
            [MarshalAs(UnmanagedType.ByValTStr, SizeConst = 21)]
            public string ID3;			// Char[21]

            public Single DK1;
            public Single DK2;
            public Single DK3;
            public Single DK4;
            public Single DK5;
            public Single DK6;
            public Single DK7;
            public Single DK10;
            public Single DK11;
            public Single DK12;

            public Single MBTU;
            public Single GJ;

            public Single fO2;       // O2  :                %
            public Single fCO;       // CO  :                mg/m3
            public Single fEff;      // Eff:                 %
            public Single fCO2;      // Carbioxide:          %     
            public Single fTStack;       // Tx  :                °C    
            public Single fTAir;         // Tair:                °C    
            public Single fEA;       // Excess air       %       
            public Single fCO_O2;    // CO @ O2ref          mg/m3  
            // NOx
            public Single fNO;       // NO  :                mg/m3    
            public Single fNO2;      // NO2 :                mg/m3        
            public Single fNOx;      // NOx                 mg/m3    
            public Single fSO2;      // SO2 :                mg/m3    
            public Single fNO_O2;    // NO @ O2ref          mg/m3  
            public Single fNO2_O2;   // NO2 @ O2ref         mg/m3  
            public Single fNOx_O2;   // NOx @ O2ref         mg/m3  
            public Single fSO2_O2;   // SO2 @ O2ref         mg/m3  

            public Single fPressure; // Pressure pascal      Pa     
            public Single fVoltage;  //                     V
            public Single fNOTemp;   // NO Temperature:      °C 

            public UInt16 TASource;

        }

        #endregion

        #region Public members

        /// <summary>
        /// The request is built empty here. Get fills in the record number and the saved or logged
        /// flag before each send.
        /// </summary>
        public SavedLogged()
            : base(USBMessage.CommandType.SavedLogged, 0, new RequestStruct())
        {
        }

        internal override Type ReturnType
        {
            get { return (typeof(SavedLogged.ResponseStruct)); }
        }

        internal override byte[] VariableSizeArray
        {
            // Returns null so the base class supplies no variable-size request data. The setter
            // receives the variable reply bytes.
            get { return (null); }
            set
            {
                // ResponseStruct is a value type, so it is copied out, updated and stored back.
                // Writing to a cast of oStructData directly would not persist.
                ResponseStruct rs = (ResponseStruct)oStructData;
                rs.aSavedLogged = value;
                oStructData = rs;
            }
        }

        /// <summary>
        /// Returns false on a failed send or a reply too short for the chosen layout. On success,
        /// oTest holds a boxed struct of the selected type. eClass and sVersion must describe the
        /// connected instrument, because the layout is picked from them and from selector bytes in
        /// the reply.
        /// </summary>
        public bool Get(USBInterface cInterface, InstrumentTypeStatus.ModelClass eClass, String sVersion, bool bSaved, uint nRecordNumber, out object oTest)
        {
            bool bSendSuccessful = false;
            Type destinationType = null;
            oTest = null;

            // Every field is assigned before use, so the struct is definitely assigned without a
            // constructor.
            RequestStruct rs;
            rs.bSaved = bSaved;
            rs.nRecordNumber = nRecordNumber;
            oStructData = rs;

            // The assignment inside the condition records the send result for the final return.
            if (bSendSuccessful = SendAndReceive(cInterface))
            {
                byte[] aData = ((ResponseStruct)oStructData).aSavedLogged;
                // A reply of 81 bytes or fewer cannot contain the selector byte at index 81 read
                // below. Only PCA2_8bit and InsightTech continue past this point, and they never
                // read that byte.
                if (aData == null || aData.Length <= 81)
                {
                    if (eClass != InstrumentTypeStatus.ModelClass.PCA2_8bit && eClass != InstrumentTypeStatus.ModelClass.InsightTech)
                        return (false);
                }

                switch (eClass)
                {
                    case InstrumentTypeStatus.ModelClass.PCA2_8bit:
                        destinationType = typeof(SavedLogged.DerivedValuesPCA28bit);
                        break;
                    case InstrumentTypeStatus.ModelClass.PCA2:
                        // The version is compared as an exact string. Any other text, including a
                        // differently formatted "1.00", selects the newer Europe layouts.
                        if (sVersion == "V1.00")
                        {
                            // Byte 81 selects the equation family: zero selects the Sieg layout,
                            // any other value the Zaltero layout.
                            if (((SavedLogged.ResponseStruct)oStructData).aSavedLogged[81] == 0)
                                destinationType = typeof(SavedLogged.DerivedValuesPCA232bitSieg);
                            else
                                destinationType = typeof(SavedLogged.DerivedValuesPCA232bitZaltero);
                        }
                        else
                        {
                            if (((SavedLogged.ResponseStruct)oStructData).aSavedLogged[81] == 0)
                                destinationType = typeof(SavedLogged.DerivedValuesPCA232bitEuropeSieg);
                            else
                                destinationType = typeof(SavedLogged.DerivedValuesPCA232bitEuropeZaltero);
                        }
                        break;
                    case InstrumentTypeStatus.ModelClass.PCA3:
                        // PCA3 always uses the Europe layouts, whatever the firmware version.
                        if (((SavedLogged.ResponseStruct)oStructData).aSavedLogged[81] == 0)
                            destinationType = typeof(SavedLogged.DerivedValuesPCA232bitEuropeSieg);
                        else
                            destinationType = typeof(SavedLogged.DerivedValuesPCA232bitEuropeZaltero);
                        break;
                    case InstrumentTypeStatus.ModelClass.MidanoInsight:
                        // These layouts start with an instrument type byte and are smaller, so
                        // their selector is at index 43. The length check above already ensures
                        // the reply has more than 81 bytes.
                        if (((SavedLogged.ResponseStruct)oStructData).aSavedLogged[43] == 0)
                            destinationType = typeof(SavedLogged.DerivedValuesMidanoSieg);
                        else
                            destinationType = typeof(SavedLogged.DerivedValuesMidanoZaltero);
                        break;
                    case InstrumentTypeStatus.ModelClass.InsightPlus:
                        if (sVersion == "V1.00")
                        {
                            if (((SavedLogged.ResponseStruct)oStructData).aSavedLogged[43] == 0)
                                destinationType = typeof(SavedLogged.DerivedValuesInsightPlusSieg);
                            else
                                destinationType = typeof(SavedLogged.DerivedValuesMidanoZaltero);
                        }
                        else
                            destinationType = typeof(SavedLogged.DerivedValuesInsightPlus);
                        break;
                    // No layout is chosen for InsightTech, so destinationType stays null here and
                    // the record is not read.
                    case InstrumentTypeStatus.ModelClass.InsightTech:
                        break;
                }

                // Stops PtrToStructure from reading past the end of the received bytes when the
                // reply is shorter than the chosen layout, or from reading without a layout.
                if (destinationType == null || aData == null || aData.Length < Marshal.SizeOf(destinationType))
                    return (false);

                // Pinning keeps the array from moving while its address is in use. The finally
                // block frees the handle even if marshalling throws.
                GCHandle pinned_array = GCHandle.Alloc(aData, GCHandleType.Pinned);
                try
                {
                    oTest = Marshal.PtrToStructure(pinned_array.AddrOfPinnedObject(), destinationType);
                }
                finally
                {
                    pinned_array.Free();
                }
            }
            return (bSendSuccessful);
        }

        #endregion

        #region Private Functions

        /// <summary>
        /// Copies the start of buf into a new T. The buffer must hold at least Marshal.SizeOf(T)
        /// bytes; any extra bytes are ignored.
        /// </summary>
        static private T ReadStruct<T>(byte[] buf)
        {
            if (buf == null || buf.Length < Marshal.SizeOf(typeof(T)))
                throw new ArgumentException("Buffer is too small for " + typeof(T).Name, "buf");
            GCHandle pinned_array = GCHandle.Alloc(buf, GCHandleType.Pinned);
            T tmp = (T)Marshal.PtrToStructure(pinned_array.AddrOfPinnedObject(), typeof(T));
            // Freed right after the copy. T holds no reference into buf, so nothing depends on the
            // pin afterwards.
            pinned_array.Free();
            return tmp;
        }


        #endregion
    }
}
