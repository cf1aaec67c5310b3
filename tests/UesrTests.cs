/*
 * Checks that Uesr writes the rank and the three rank passwords to Configs.FileName and reads them
 * back. A wrong or overwritten password is refused after the read. Reading from an empty folder
 * gives the default passwords and rank 2.
 */
using System;
using System.IO;
using Xunit;

namespace 上位机控制程序1.Tests
{
    public class UesrTests
    {
        private static void useEmptySettings()
        {
            string dir = Path.Combine(Path.GetTempPath(), "uesr-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            // Each test runs in a new empty folder, so no earlier settings are picked up.
            Environment.CurrentDirectory = dir;
        }

        [Fact]
        public void RankPasswordsSurviveWriteThenReadAndAWrongOneIsRefused()
        {
            useEmptySettings();
            Uesr.Rank = 1;
            Uesr.setRankPwd(1, "a1b2c3");
            Uesr.setRankPwd(2, "x9y8z7w");
            Uesr.setRankPwd(3, "333333");
            Uesr.Write_PWD();
            // The saved text does not contain the plain password.
            Assert.DoesNotContain("a1b2c3", File.ReadAllText(Configs.FileName));

            Uesr.setRankPwd(1, "changed");
            Uesr.Rank = 0;
            // read_PWD replaces the in-memory passwords and rank with the written ones, so
            // "changed" is refused and rank 1 comes back.
            Uesr.read_PWD();

            Assert.Equal(1, Uesr.Rank);
            Assert.True(Uesr.judgeRankPwd(1, "a1b2c3"));
            Assert.True(Uesr.judgeRankPwd(2, "x9y8z7w"));
            Assert.True(Uesr.judgeRankPwd(3, "333333"));
            Assert.False(Uesr.judgeRankPwd(1, "changed"));
            Assert.False(Uesr.judgeRankPwd(2, "a1b2c3"));
        }

        [Fact]
        public void MissingKeysReadAsTheDefaults()
        {
            useEmptySettings();
            Uesr.setRankPwd(1, "old1");
            Uesr.setRankPwd(2, "old2");
            Uesr.Rank = 0;

            // With no settings file, every key is missing, so the values set above are replaced by
            // the defaults.
            Uesr.read_PWD();

            Assert.Equal(Uesr.Default1_pwd, Uesr.getRankPwd(1));
            Assert.Equal(Uesr.Default2_pwd, Uesr.getRankPwd(2));
            Assert.Equal(2, Uesr.Rank);
        }
    }
}
