<%@ Page Inherits="Notify" %>
