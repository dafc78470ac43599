/*
 * Holds a user's contact and address details with ExternalSerNum, DistributorCode and ShopName,
 * all as settable strings; UserInfoType has one member per property, in the same order.
 */
namespace TALTANOR.Update.Interface
{
    public interface IUserInfo
    {
        string Address1 { get; set; }

        string Address2 { get; set; }

        string City { get; set; }

        string Country { get; set; }

        string Email { get; set; }

        string ExternalSerNum { get; set; }

        string FaxNumber { get; set; }

        string FirstName { get; set; }

        string LastName { get; set; }
        
        string PhoneNumber { get; set; }

        string PostalCode { get; set; }

        string ProvinceStateRegion { get; set; }
        
        string DistributorCode { get; set; }
        
        string ShopName { get; set; }
      
    }

}
