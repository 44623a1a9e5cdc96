<%@ Page Language="C#" AutoEventWireup="true" Inherits="ASP.JW_teacher_index_Exit" %>
