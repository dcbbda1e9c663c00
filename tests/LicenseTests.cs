/*
 * Checks the trial licence of the user running the tests: the day count, validity, status and info
 * text of a new converter, what a malformed key changes, and expiry. The trial start is kept in a
 * first-use file under local application data. The tests read, rewrite and restore that file, so
 * they share state with every other converter that user runs.
 */
using System;
using System.Globalization;
using System.IO;
using HtmlExport;
using Selvorix.PPT2HTML5;
using Xunit;

namespace Selvorix.Tests
{
    // Runs inside the 30-day trial of the user running the tests; no licence key exists.
    public class LicenseTests
    {
        private static readonly string FirstUseFile = Path.Combine(
            Environment.GetFolderPath(Environment.SpecialFolder.LocalApplicationData), "Selvorix", "PPT2HTML5", "firstuse.txt");

        private static string Single
        {
            get { return Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "Data", "single.pptx"); }
        }

        [Fact]
        public void NewConverterRunsUnactivatedTrial()
        {
            var converter = new PresentationConverter();

            int days = converter.License.GetRemainingFreeDays();
            // While the trial runs, between 1 and 30 days are left.
            Assert.InRange(days, 1, 30);
            Assert.True(converter.IsLicenseValid());
            // The info text carries the same day count that GetRemainingFreeDays returns.
            Assert.Equal(string.Format("неактивированная trial-версия (своб. дней: {0})", days), converter.GetLicenseInfo());
            Assert.Equal(LicenseStatus.Trial, converter.License.GetStatus());
            Assert.True(File.Exists(FirstUseFile));
        }

        [Fact]
        public void MalformedKeyIsInvalidButTrialGoesOn()
        {
            var converter = new PresentationConverter();

            converter.SetLicenseKey("not-a-licence-key");

            Assert.Equal(string.Format("ключ недействителен (своб. дней: {0})", converter.License.GetRemainingFreeDays()), converter.GetLicenseInfo());
            // A bad key changes only the info text. The trial stays valid and opening still works.
            Assert.True(converter.IsLicenseValid());
            var result = converter.OpenPresentation(Single);
            Assert.False(result.IsErrorReturned, result.ErrorMessage);
        }

        [Fact]
        public void TrialEndsThirtyDaysAfterFirstUse()
        {
            var converter = new PresentationConverter();
            converter.License.GetRemainingFreeDays(); // makes sure the first-use file exists
            // The current content is saved so the finally block can give the user back their
            // trial.
            string saved = File.ReadAllText(FirstUseFile);
            try
            {
                // the file as a user who first ran the converter 31 days ago has it
                File.WriteAllText(FirstUseFile, DateTime.Now.AddDays(-31).ToString("o", CultureInfo.InvariantCulture));

                // The converter existed before the file was rewritten, yet it reports 0 days, so
                // the new start date takes effect without a new converter.
                Assert.Equal("Срок использования закончился (своб. дней: 0)", converter.GetLicenseInfo());
                Assert.False(converter.IsLicenseValid());
                // With the trial expired, opening fails.
                Assert.True(converter.OpenPresentation(Single).IsErrorReturned);
            }
            finally
            {
                File.WriteAllText(FirstUseFile, saved);
            }
        }
    }
}
