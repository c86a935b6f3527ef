/// <summary>
/// Holds one record of 128 public string fields split into five groups by prefix: C000–C060 (61
/// fields), U001–U032 (32), R001–R020 (20), E001–E010 (10) and L001–L005 (5). The class is marked
/// serializable so its public fields can be stored inside other serialized data. An instance is
/// built in one of two ways. The empty constructor leaves every field null until each is set one by
/// one. The long constructor copies each argument into the field of the same name, in declaration
/// order.
/// </summary>
[System.Serializable]
public class Breed 
{
    /// <summary>
    /// The C group is numbered from 000 while every other group starts at 001, so C has one more
    /// field than its last number suggests.
    /// </summary>
    public string C000,C001,C002,C003,C004,C005,C006,C007,C008,C009;
    public string C010,C011,C012,C013,C014,C015,C016,C017,C018,C019;
    public string C020,C021,C022,C023,C024,C025,C026,C027,C028,C029;
    public string C030,C031,C032,C033,C034,C035,C036,C037,C038,C039;
    public string C040,C041,C042,C043,C044,C045,C046,C047,C048,C049;
    public string C050,C051,C052,C053,C054,C055,C056,C057,C058,C059;
    public string C060;
    public string U001,U002,U003,U004,U005,U006,U007,U008,U009,U010,U011,U012,U013,U014,U015;
    public string U016,U017,U018,U019,U020,U021,U022,U023,U024,U025,U026,U027,U028,U029,U030;
    public string U031,U032;
    public string R001,R002,R003,R004,R005,R006,R007,R008,R009,R010,R011,R012,R013,R014,R015,R016,R017,R018,R019,R020;
    public string E001,E002,E003,E004,E005,E006,E007,E008,E009,E010;
    public string L001,L002,L003,L004,L005;
    /// <summary>
    /// Leaves all 128 fields null, so callers using this form must assign every field they later
    /// read.
    /// </summary>
    public Breed()
    {

    }
    /// <summary>
    /// Takes all 128 values by position, in the same order as the field declarations. Every
    /// parameter is a string, so arguments passed in a shifted order still compile and are silently
    /// stored under the wrong names.
    /// </summary>
    public Breed(string C000,string C001,string C002,string C003,string C004,string C005,string C006,string C007,string C008,
    string C009 ,string C010,string C011,string C012,string C013,string C014,string C015,string C016,string C017,string C018,
    string C019 ,string C020,string C021,string C022,string C023,string C024,string C025,string C026,string C027,string C028,
    string C029 ,string C030,string C031,string C032,string C033,string C034,string C035,string C036,string C037,string C038,
    string C039 ,string C040,string C041,string C042,string C043,string C044,string C045,string C046,string C047,string C048,
    string C049 ,string C050,string C051,string C052,string C053,string C054,string C055,string C056,string C057,string C058,
    string C059 ,string C060,string U001,string U002, string U003, string U004, string U005, string U006, string U007, string U008,
     string U009 ,string U010,string U011,string U012,string U013,string U014,string U015,string U016,string U017, string U018,
    string U019 ,string U020,string U021,string U022,string U023,string U024,string U025,string U026,string U027, string U028,
    string U029 ,string U030,string U031,string U032,string R001,string R002,string R003,string R004,string R005, string R006,
    string R007 ,string R008,string R009,string R010,string R011,string R012,string R013,string R014,string R015, string R016,
    string R017 ,string R018,string R019,string R020,string E001,string E002,string E003,string E004,string E005, string E006,
    string E007 ,string E008,string E009,string E010,string L001,string L002,string L003,string L004,string L005)
    {
        // Each parameter shadows the field of the same name, so the this qualifier is required;
        // without it the parameter would be assigned to itself and the field would stay null.
        this.C000 = C000;
        this.C001 = C001;
        this.C002 = C002;
        this.C003 = C003;
        this.C004 = C004;
        this.C005 = C005;
        this.C006 = C006;
        this.C007 = C007;
        this.C008 = C008;
        this.C009 = C009;

        this.C010 = C010;
        this.C011 = C011;
        this.C012 = C012;
        this.C013 = C013;
        this.C014 = C014;
        this.C015 = C015;
        this.C016 = C016;
        this.C017 = C017;
        this.C018 = C018;
        this.C019 = C019;

        this.C020 = C020;
        this.C021 = C021;
        this.C022 = C022;
        this.C023 = C023;
        this.C024 = C024;
        this.C025 = C025;
        this.C026 = C026;
        this.C027 = C027;
        this.C028 = C028;
        this.C029 = C029;

        this.C030 = C030;
        this.C031 = C031;
        this.C032 = C032;
        this.C033 = C033;
        this.C034 = C034;
        this.C035 = C035;
        this.C036 = C036;
        this.C037 = C037;
        this.C038 = C038;
        this.C039 = C039;

        this.C040 = C040;
        this.C041 = C041;
        this.C042 = C042;
        this.C043 = C043;
        this.C044 = C044;
        this.C045 = C045;
        this.C046 = C046;
        this.C047 = C047;
        this.C048 = C048;
        this.C049 = C049;

        this.C050 = C050;
        this.C051 = C051;
        this.C052 = C052;
        this.C053 = C053;
        this.C054 = C054;
        this.C055 = C055;
        this.C056 = C056;
        this.C057 = C057;
        this.C058 = C058;
        this.C059 = C059;

        this.C060 = C060;

        // U assignments begin right after C060, where the parameter list switches groups.
        this.U001 = U001;
        this.U002 = U002;
        this.U003 = U003;
        this.U004 = U004;
        this.U005 = U005;
        this.U006 = U006;
        this.U007 = U007;
        this.U008 = U008;
        this.U009 = U009;
        this.U010 = U010;

        this.U011 = U011;
        this.U012 = U012;
        this.U013 = U013;
        this.U014 = U014;
        this.U015 = U015;
        this.U016 = U016;
        this.U017 = U017;
        this.U018 = U018;
        this.U019 = U019;
        this.U020 = U020;

        this.U021 = U021;
        this.U022 = U022;
        this.U023 = U023;
        this.U024 = U024;
        this.U025 = U025;
        this.U026 = U026;
        this.U027 = U027;
        this.U028 = U028;
        this.U029 = U029;
        this.U030 = U030;

        this.U031 = U031;
        this.U032 = U032;

        // R, E and L fields follow in the same order as their parameters, and no value is checked
        // or converted on the way in.
        this.R001 = R001;
        this.R002 = R002;
        this.R003 = R003;
        this.R004 = R004;
        this.R005 = R005;
        this.R006 = R006;
        this.R007 = R007;
        this.R008 = R008;
        this.R009 = R009;
        this.R010 = R010;

        this.R011 = R011;
        this.R012 = R012;
        this.R013 = R013;
        this.R014 = R014;
        this.R015 = R015;
        this.R016 = R016;
        this.R017 = R017;
        this.R018 = R018;
        this.R019 = R019;
        this.R020 = R020;
        
        this.E001 = E001;
        this.E002 = E002;
        this.E003 = E003;
        this.E004 = E004;
        this.E005 = E005;
        this.E006 = E006;
        this.E007 = E007;
        this.E008 = E008;
        this.E009 = E009;
        this.E010 = E010;

        this.L001 = L001;
        this.L002 = L002;
        this.L003 = L003;
        this.L004 = L004;
        // L005 is the last parameter, so a call with fewer than 128 arguments fails to compile
        // rather than leaving this field unset.
        this.L005 = L005;

    }
}
