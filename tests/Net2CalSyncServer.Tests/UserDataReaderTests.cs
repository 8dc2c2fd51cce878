/*
 * Exercises UserDataReader over a fresh copy of the sample data. It reads users keyed by chosen
 * columns and updates a user's level together with a stored value. Bad keys, fields, users and
 * levels must raise SyncDataException naming the offending value.
 */
using System;
using App.Tiers;
using Net2Base.Net2Proxy;
using Xunit;

namespace Net2CalSyncServer.Tests
{
    public class UserDataReaderTests
    {
        /// <summary>
        /// Each call copies the sample data anew and builds the reader only after service.F()
        /// returns true.
        /// </summary>
        private static UserDataReader Connect()
        {
            TestEnvironment.CopySampleData();
            UserDataService service = new UserDataService();
            Assert.True(service.F());
            return new UserDataReader(service);
        }

        [Fact]
        public void ReadUsersKeysActiveUsersBySelectionAndRejectsAmbiguousOnes()
        {
            UserDataReader reader = Connect();
            var users = reader.ReadUsers(new[] { "firstname", "surname" }, "Field10_50");
            // Keys join the selected values with '/', and column names match regardless of case.
            Assert.Equal(new[] { "anna/berg", "ben/cole", "carla/diaz", "dan/evans" }, users.Keys);
            Assert.Equal("staff", users["anna/berg"].GetAccessLevel());
            Assert.Equal(users.Keys, reader.ReadUsers(new[] { "FirstName", "Surname" }, "Field10_50").Keys);

            // Keying by department must fail and name sales, a value that does not pick out a
            // single user.
            Assert.Contains("sales", Assert.Throws<SyncDataException>(() => reader.ReadUsers(new[] { "departmentname" }, "Field10_50")).Message);
            Assert.Contains("Field99_50", Assert.Throws<SyncDataException>(() => reader.ReadUsers(new[] { "surname" }, "Field99_50")).Message);
        }

        [Theory]
        [InlineData("Field1_100")]
        [InlineData("Field12_50")]
        [InlineData("Field3_50")]
        [InlineData("Field13_Memo")]
        public void UpdateStoresTheValueInTheNamedFieldAndSetsTheLevel(string field)
        {
            UserDataReader reader = Connect();
            string data = Environment.GetEnvironmentVariable("NET2_DATA");
            // User 1 gets level 2, Night Shift, and staff goes into the named field. Telephone is
            // unchanged.
            reader.UpdateUserAccessLevel(1, 2, field, "staff");
            Assert.Equal("staff", TestEnvironment.User(data, 1)[field]);
            Assert.Equal("Night Shift", TestEnvironment.User(data, 1)["AccessLevelName"]);
            Assert.Equal("555-0101", TestEnvironment.User(data, 1)["Telephone"]);
        }

        [Fact]
        public void UpdateRejectsUnknownUsersLevelsAndFields()
        {
            UserDataReader reader = Connect();
            // An unknown user, level or field each throw with the bad value in the message.
            Assert.Contains("99", Assert.Throws<SyncDataException>(() => reader.UpdateUserAccessLevel(99, 2, "Field10_50", "staff")).Message);
            Assert.Contains("99", Assert.Throws<SyncDataException>(() => reader.UpdateUserAccessLevel(1, 99, "Field10_50", "staff")).Message);
            Assert.Contains("Field15_50", Assert.Throws<SyncDataException>(() => reader.UpdateUserAccessLevel(1, 2, "Field15_50", "staff")).Message);
        }
    }
}
