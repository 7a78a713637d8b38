namespace OnlineMenu.Models
{
    using System.ComponentModel.DataAnnotations;
    
    [MetadataType(typeof(userMetaData))]
    public class user
    {
        public int Id { get; set; }
        public string name { get; set; }
        public string email { get; set; }
        public string password { get; set; }
        public string contact { get; set; }
    }
}
