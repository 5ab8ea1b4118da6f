/// <summary>The permission ids that the pages check; user_rights holds a user's rights on each.</summary>
public enum Master_Permissions
{
    Account_Tree_Permission = 1,
    Printing_Permission = 2,
    Print_Offer_Permission = 3,
    Daily_Permission = 4,
    Trail_Balance_Permission = 5,
    Show_Items = 6,
    Showing_Inventory_Checking = 7,
    Show_Inventory_Check = 8,
    Show_Customer_Account = 9,
    Items_Permission = 10,
    Opening_Permission = 11,
    Show_Items_Balance = 12,
    show_mov_detail_Permission = 13,
    Report_Details_Permission = 14,
    Show_Balance_Personal = 15,
    Showing_Sales_Bill = 16,
    Showing_Buy_Bill = 17,
    Showing_Inventory = 18,
    Showing_Mov = 19
}
