namespace OnlineMenu.Models
{
    using System;
    using System.Collections.Generic;
    
    public class Order
    {
        public Order()
        {
            this.OrderItems = new HashSet<OrderItem>();
        }
    
        public int Id { get; set; }
        public string name { get; set; }
        public string number { get; set; }
        public string email { get; set; }
        public string address { get; set; }
        public string comment { get; set; }
        public Nullable<int> status { get; set; }
    
        public virtual ICollection<OrderItem> OrderItems { get; set; }
    }
}
