<%@ Page Language="C#" MasterPageFile="~/Main.Master" Inherits="PageBase" Title="Sign in" %>
<%-- Sign-in in place of ASP.NET Identity: a user of the users table gets a forms-authentication cookie. --%>
<script runat="server">
    protected void sign_in(object sender, EventArgs e)
    {
        if (define_db().excute_query("select id from users where name=@p0 and password=md5(@p1)", user_name.Text, password.Text) == null)
        {
            message.Text = "Wrong user name or password.";
            return;
        }
        FormsAuthentication.SetAuthCookie(user_name.Text, false);
        Response.Redirect(Request.QueryString["url"] ?? "~/Default.aspx");
    }
</script>
<asp:Content ContentPlaceHolderID="MainContent" runat="server">
    <p>User name <asp:TextBox ID="user_name" runat="server" /></p>
    <p>Password <asp:TextBox ID="password" runat="server" TextMode="Password" /></p>
    <asp:Button ID="sign_in_button" runat="server" Text="Sign in" OnClick="sign_in" />
    <asp:Label ID="message" runat="server" ForeColor="Red" />
</asp:Content>
