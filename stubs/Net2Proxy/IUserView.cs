// Stand-in for the Net2 client's user view: the properties that the sync service reads.
using System;

namespace Net2Base.Net2Proxy
{
    public interface IUserView
    {
        int AccessLevelId { get; }
        int DepartmentId { get; }
        bool AntiPassbackUser { get; }
        bool AlarmUser { get; }
        string FirstName { get; }
        string MiddleName { get; }
        string Surname { get; }
        string Telephone { get; }
        string Extension { get; }
        string PIN { get; }
        DateTime ActivationDate { get; }
        bool Active { get; }
        string Fax { get; }
        DateTime ExpiryDate { get; }
        string Field1_100 { get; }
        string Field2_100 { get; }
        string Field3_50 { get; }
        string Field4_50 { get; }
        string Field5_50 { get; }
        string Field6_50 { get; }
        string Field7_50 { get; }
        string Field8_50 { get; }
        string Field9_50 { get; }
        string Field10_50 { get; }
        string Field11_50 { get; }
        string Field12_50 { get; }
        string Field13_Memo { get; }
        string Field14_50 { get; }
    }
}
