namespace OnlineMenu.Models
{
    using System;
    
    public class Feedback
    {
        public int Id { get; set; }
        public Nullable<int> ItemId { get; set; }
    
        public virtual Item Item { get; set; }
    }
}
