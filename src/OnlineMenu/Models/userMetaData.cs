/*
 * Declares validation rules for user fields. Name, email, password and contact are required, each
 * with its own error message.
 */
using System.ComponentModel.DataAnnotations;
namespace OnlineMenu.Models
{
    public class userMetaData
    {
        public int Id { get; set; }
        [Required(ErrorMessage="*Username is Required")]
        public string name { get; set; }
        /// <summary>
        /// DataType only marks the field as an email address. Required is the attribute that
        /// rejects input.
        /// </summary>
        [Required(ErrorMessage = "Email-ID is Required")]
        [DataType(DataType.EmailAddress)]
        public string email { get; set; }
        [Required(ErrorMessage = "Password is Required")]
        public string password { get; set; }
        [Required(ErrorMessage = "Contact No. is Required")]
        public string contact { get; set; }
        
    }
}
