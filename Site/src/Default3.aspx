<%@ Page Inherits="_Default" %>
