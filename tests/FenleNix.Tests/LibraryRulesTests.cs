/*
 * Checks the library's local rules with no server involved: two password scorers, label values
 * that convert by data type, folder columns built from name and value pairs, byte-size text and
 * data-type display names. Each test builds models with object initializers and pins the exact
 * text or value they produce. The constructor fixes the culture first, because the number and date
 * assertions depend on how text is parsed and formatted.
 */
using System;
using System.Globalization;
using FenleNix.Platform;
using FenleNix.Platform.Enums;
using FenleNix.Platform.Models;
using FenleNix.Platform.Models.Common;
using Xunit;

namespace FenleNix.Tests
{
    /// <summary>
    /// The library's own rules, with no server: L23 and the model rules the jobs rest on.
    /// </summary>
    public class LibraryRulesTests
    {
        public LibraryRulesTests()
        {
            // xUnit builds a new instance for each test, so this runs before every test and makes
            // "1.5" parse and print with a dot on any machine.
            CultureInfo.CurrentCulture = CultureInfo.InvariantCulture;
        }

        [Fact]
        public void L23_PasswordStrength_ScoresAndStrongEnough()
        {
            // The padded short input scores Blank, the lowest result, and fails StrongEnough.
            var weak = new stdSecurity.PasswordEvaluator("  abc ");
            Assert.Equal(stdSecurity.PasswordEvaluator.PasswordScore.Blank, weak.GetScore());
            Assert.False(weak.StrongEnough());

            var strong = new stdSecurity.PasswordEvaluator("ABCdef!@#1");
            Assert.Equal(stdSecurity.PasswordEvaluator.PasswordScore.VeryStrong, strong.GetScore());
            Assert.True(strong.StrongEnough());
            // This drops one symbol from the ten-character VeryStrong input, leaving nine
            // characters, and it no longer passes StrongEnough; the pass line lies between these
            // two inputs.
            Assert.False(new stdSecurity.PasswordEvaluator("ABCdef!@1").StrongEnough());

            var checker = new stdSecurity.PasswordStrengthChecker();
            // PasswordStrengthChecker follows its own rules: the mixed 14-character input scores
            // VeryWeak while eight lowercase letters and digits score Medium, so its results
            // cannot be read from PasswordEvaluator's.
            Assert.Equal(stdSecurity.PasswordStrengthChecker.PasswordScore.Medium, checker.GetPasswordStrength("abcdef12"));
            Assert.Equal(stdSecurity.PasswordStrengthChecker.PasswordScore.VeryWeak, checker.GetPasswordStrength("MyPassword12!!"));
            Assert.Equal(stdSecurity.PasswordStrengthChecker.PasswordScore.Blank, checker.GetPasswordStrength("ab1"));
            Assert.Equal(stdSecurity.PasswordStrengthChecker.PasswordScore.VeryStrong, checker.GetPasswordStrength("AAbb11!!xyz"));
        }

        [Fact]
        public void FolderLabelModel_LabelValue_FollowsDataType()
        {
            var text = new FolderLabelModel { DataType = (int)FolderLabelFieldType.Text, LabelValue = "Smith" };
            Assert.Equal("Smith", text.TextValue);

            // For NumberNumeric, setting LabelValue parses into DecimalValue, and reading
            // LabelValue gives back the same "1.5".
            var dec = new FolderLabelModel { DataType = (int)FolderLabelFieldType.NumberNumeric, LabelValue = "1.5" };
            Assert.Equal(1.5m, dec.DecimalValue);
            Assert.Equal("1.5", dec.LabelValue);

            var auto = new FolderLabelModel { DataType = (int)FolderLabelFieldType.AutoNumber, LabelValue = "42" };
            Assert.Equal(42, auto.IntValue);

            var date = new FolderLabelModel { DataType = (int)FolderLabelFieldType.DateTime };
            // A DateTime label with no value reads as an empty string, not a formatted default
            // date.
            Assert.Equal("", date.LabelValue);
            date.LabelValue = "2020-03-04";
            Assert.True(date.WasLastDateLabelValueValid);
            // The expected text uses the short date pattern of the culture set in the constructor,
            // so the getter formats with the current culture.
            Assert.Equal(new DateTime(2020, 3, 4).ToString("d"), date.LabelValue);
            date.LabelValue = "1900-01-01";
            // This date reads back as empty, the same as an unset date.
            Assert.Equal("", date.LabelValue);
            date.LabelValue = "not a date";
            Assert.False(date.WasLastDateLabelValueValid);
            // An unparsable date does not throw; it sets the validity flag to false and clears
            // DateValue.
            Assert.Null(date.DateValue);

            // An unknown DataType reads as empty even when TextValue is set.
            var unknown = new FolderLabelModel { DataType = 99, TextValue = "x" };
            Assert.Equal("", unknown.LabelValue);
            // A non-numeric value for NumberInt throws FormatException inside the initializer,
            // unlike the DateTime case.
            Assert.Throws<FormatException>(() => new FolderLabelModel { DataType = (int)FolderLabelFieldType.NumberInt, LabelValue = "abc" });
        }

        [Fact]
        public void FolderModel_UserDefinedN_HidesNamelessValues()
        {
            var folder = new FolderModel { UserDefinedColumnName1 = "Client", UserDefinedColumnValue1 = "Acme", UserDefinedColumnValue2 = "hidden", UserDefinedColumnName5 = "Year" };
            // Each UserDefinedN joins column name and value as "Name: Value".
            Assert.Equal("Client: Acme", folder.UserDefined1);
            // A value with no name is hidden completely, and a name with no value still shows the
            // name with a trailing space.
            Assert.Equal("", folder.UserDefined2);
            Assert.Equal("Year: ", folder.UserDefined5);
        }

        [Fact]
        public void ToSize_PicksUnitAndKeepsSign()
        {
            // The unit comes from powers of 1024: 1536 / 1024 = 1.5 gives "1.5 KB", 3145728 /
            // 1024² = 3 gives "3 MB", and 2 << 30 is 2 × 2³⁰, giving "2 GB".
            Assert.Equal("500 B", 500L.ToSize());
            Assert.Equal("1.5 KB", 1536L.ToSize());
            Assert.Equal("3 MB", 3145728L.ToSize());
            Assert.Equal("2 GB", (2L << 30).ToSize());
            // The unit is picked on the magnitude, so -2048 becomes "-2 KB" and not bytes.
            Assert.Equal("-2 KB", (-2048L).ToSize());
        }

        [Fact]
        public void LabelDataTypeHelper_ShowsDisplayNames()
        {
            Assert.Equal("Decimal", new LabelDataTypeHelper { DataType = FolderLabelFieldType.NumberNumeric }.ToString());
            Assert.Equal("Number", new LabelDataTypeHelper { DataType = FolderLabelFieldType.NumberInt }.ToString());
            Assert.Equal("Date", new LabelDataTypeHelper { DataType = FolderLabelFieldType.DateTime }.ToString());
            Assert.Equal("Auto Number", new LabelDataTypeHelper { DataType = FolderLabelFieldType.AutoNumber }.ToString());
            // A value outside the enum falls back to "Text".
            Assert.Equal("Text", new LabelDataTypeHelper { DataType = (FolderLabelFieldType)42 }.ToString());
        }
    }
}
