/*
 * One member per IUserInfo property, same names and order, so City has the value 2.
 */
namespace TALTANOR.Update.Interface
{
    public enum UserInfoType
    {
        Address1,
        Address2,
        City,
        Country,
        Email,
        ExternalSerNum,
        FaxNumber,
        FirstName,
        LastName,
        PhoneNumber,
        PostalCode,
        ProvinceStateRegion,
        DistributorCode,
        ShopName
    }
}
