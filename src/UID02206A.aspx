<%@ Page Language="C#" %>
<%@ Import Namespace="Ixlelin.UserPanel" %>
<script runat="server">
	// The start of the screen: the page handler reads the request, runs its event and writes the page.
	protected override void Render(HtmlTextWriter objTextWriter)
	{
		UID02206AUI objUI = new UID02206AUI();
		objUI.OnInit(Context);
		objUI.Process();
		objUI.Render(objTextWriter);
	}
</script>
