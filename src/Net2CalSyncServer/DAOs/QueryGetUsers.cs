/*
 * Declares a nullable user id, an access level name, name and contact properties, and fourteen
 * custom field properties whose names match the IUserView fields UserDataReader copies. ReadUsers
 * passes this type as the type argument to service.b.
 */
using System;

namespace Net2CalSyncServer.DAOs
{
    public class QueryGetUsers
    {
        public System.Nullable<int> UserID { get; set; }
        public string AccessLevelName { get; set; }
        public string FirstName { get; set; }
        public string MiddleName { get; set; }
        public string Surname { get; set; }
        public string DepartmentName { get; set; }
        public string Telephone { get; set; }
        public string Extension { get; set; }
        public string Fax { get; set; }
        public string Field1_100 { get; set; }
        public string Field2_100 { get; set; }
        public string Field3_50 { get; set; }
        public string Field4_50 { get; set; }
        public string Field5_50 { get; set; }
        public string Field6_50 { get; set; }
        public string Field7_50 { get; set; }
        public string Field8_50 { get; set; }
        public string Field9_50 { get; set; }
        public string Field10_50 { get; set; }
        public string Field11_50 { get; set; }
        public string Field12_50 { get; set; }
        public string Field13_Memo { get; set; }
        public string Field14_50 { get; set; }
    }
}
