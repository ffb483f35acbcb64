/*
 * Tests the ConvertTo helpers: conversion between plain strings and SecureString, rewriting a text
 * file's line endings to CR LF, and title-casing words. Each SecureString direction is checked
 * against the standard library, by reading through the BSTR marshaller or building the value char
 * by char, not against the other helper.
 */
using System;
using System.IO;
using System.Runtime.InteropServices;
using System.Security;

using NUnit.Framework;

namespace RenroDex.Licensing.Util.UnitTest
{
    [TestFixture]
    public class ConvertToTest {
        [Test]
           
        public void SecureString()
        {
            // The curly apostrophe checks that a character outside ASCII survives the conversion.
            SecureString value = ConvertTo.SecureString("Let’s test this.");
            // SecureStringToBSTR copies the contents into unmanaged memory, and PtrToStringUni
            // reads them back as UTF-16 up to the terminator.
            IntPtr x = Marshal.SecureStringToBSTR(value);
            string unsecuredValue = Marshal.PtrToStringUni(x);
            Assert.AreEqual("Let’s test this.", unsecuredValue);
        }

        [Test]
           
        public void String()
        {
            SecureString securedValue = new SecureString();
            foreach (char c in "Let’s test this.")
            {
                securedValue.AppendChar(c);
            }

            string value = ConvertTo.String(securedValue);
            Assert.AreEqual("Let’s test this.", value);
        }

        [Test]
           
        public void WindowsTextFormat()
        {
            string tempFile = Path.GetTempFileName();
            using (StreamWriter w = new StreamWriter(tempFile))
            {
                w.Write("Linux\x000Abasher\x000Dapple");
            }

            try
            {
                // The same path is both source and destination, so the test also covers rewriting
                // a file in place.
                ConvertTo.WindowsTextFormat(tempFile, tempFile);
                using (StreamReader r = new StreamReader(tempFile))
                {
                    // A bare LF and a bare CR both become CRLF, and the last line gains one.
                    Assert.AreEqual("Linux\x000D\x000Abasher\x000D\x000Aapple\x000D\x000A", r.ReadToEnd());
                }
            }
            finally
            {
                // The temp file is deleted even when the assertion fails.
                File.Delete(tempFile);
            }
        }

        [Test]
           
        public void TitleCase()
        {
            // Null passes through as null, and an empty string stays empty.
            Assert.That(ConvertTo.TitleCase(null), Is.Null);
            Assert.That(ConvertTo.TitleCase(""), Is.EqualTo(""));
            Assert.That(ConvertTo.TitleCase("best possible platform"), Is.EqualTo("Best Possible Platform"));
            // Only first letters are raised; capitals inside a word, as in unReal and
            // IrPhoneApplication, are kept.
            Assert.That(ConvertTo.TitleCase("unReal"), Is.EqualTo("UnReal"));
            Assert.That(ConvertTo.TitleCase("IrPhoneApplication"), Is.EqualTo("IrPhoneApplication"));
            Assert.That(ConvertTo.TitleCase("continue anyway"), Is.EqualTo("Continue Anyway"));
            Assert.That(ConvertTo.TitleCase("the quick brown fox"), Is.EqualTo("The Quick Brown Fox"));
        }
    }
}
